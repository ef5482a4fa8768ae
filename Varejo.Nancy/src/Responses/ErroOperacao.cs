/*
 * Immutable error entry pairing a numeric code with a message, set directly or copied from an
 * IErroVarejo.
 */
using Varejo.Core.Excecoes;

namespace Varejo.Nancy.Responses {
	public class ErroOperacao {
		public string Mensagem { get; private set; }
		public int Codigo { get; private set; }

		public ErroOperacao(int codigo, string mensagem) {
			Codigo = codigo;
			Mensagem = mensagem;
		}

		public ErroOperacao(IErroVarejo erro) {
			Codigo = erro.Codigo;
			Mensagem = erro.Mensagem;
		}
	}
}

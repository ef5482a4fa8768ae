using System.Collections.Generic;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.Pagamentos.Enums;

namespace PontoDeVenda.Dominio.Vendas.Finalizacao
{
	/// <summary>
	/// Input and output of a finalization: the sale and the document/e-mail to put on the note go
	/// in; the emission (or contingency resend) result, series, number and observations come out.
	/// </summary>
	public class ComandoFinalizarVenda
	{
		private readonly List<string> observacoes = new List<string>();

		public ComandoFinalizarVenda(long idVenda)
		{
			IdVenda = idVenda;
		}

		public ComandoFinalizarVenda(long idVenda, long? cpfCnpj, string email) : this(idVenda)
		{
			CpfCnpj = cpfCnpj;
			Email = email;
		}

		/// <summary>
		/// Form used by the automatic resend. This point of sale has no card brand, customer-copy
		/// value or returns message, so only the sale is taken.
		/// </summary>
		public ComandoFinalizarVenda(long idVenda, BandeiraCartao? idBandeira, decimal? valorParaImpressaoNaViaDoCliente,
			string mensagemDevolucaoDeItens) : this(idVenda)
		{
		}

		public long IdVenda { get; private set; }

		public long? CpfCnpj { get; private set; }

		public string Email { get; private set; }

		public string InformacoesAdicionais { get; set; }

		public int? Serie { get; private set; }

		public int? Numero { get; private set; }

		public IEnumerable<string> Observacoes => observacoes;

		public IResultadoEmissaoNota ResultadoEmissao { get; private set; }

		public IResultadoReenvioNotaEmitidaEmContingencia ResultadoReenvioNotaEmContingencia { get; private set; }

		public void AdicionarObservacao(string observacao)
		{
			observacoes.Add(observacao);
		}

		public void DefinirResultadoParaEmissao(IResultadoEmissaoNota resultadoEmissao, int serie, int numero)
		{
			ResultadoEmissao = resultadoEmissao;
			Serie = serie;
			Numero = numero;
		}

		public void DefinirResultadoParaReenvioNotaEmitidaEmContingencia(IResultadoReenvioNotaEmitidaEmContingencia resultadoReenvio, int serie, int numero)
		{
			ResultadoReenvioNotaEmContingencia = resultadoReenvio;
			Serie = serie;
			Numero = numero;
		}
	}
}

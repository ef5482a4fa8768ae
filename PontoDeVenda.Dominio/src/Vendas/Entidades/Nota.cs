using System;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// The consumer note of a sale, kept in the sale's row. The protocol exists only once the note
	/// is authorized.
	/// </summary>
	public class Nota
	{
		public virtual string Chave { get; set; }

		public virtual int? Serie { get; set; }

		public virtual int? Numero { get; set; }

		public virtual DateTime? DataHoraEmissao { get; set; }

		/// <summary>
		/// Id of the stored (compressed) authorized XML.
		/// </summary>
		public virtual long? IdArquivoAutorizacao { get; set; }

		public virtual decimal? TotalTributos { get; set; }

		public virtual string MensagemFinal { get; set; }

		public virtual string UrlConsultaSefaz { get; set; }

		public virtual string UrlConsultaNFCe { get; set; }

		public virtual ProtocoloAutorizacao ProtocoloAutorizacao { get; set; }

		public virtual void AtualizarProtocoloAutorizacao(string numeroProtocolo, string dataHoraAutorizacao)
		{
			ProtocoloAutorizacao = new ProtocoloAutorizacao(numeroProtocolo, dataHoraAutorizacao);
		}
	}
}

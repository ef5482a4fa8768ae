namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// Authorization protocol as the tax authority returned it; the time is kept as its text.
	/// </summary>
	public class ProtocoloAutorizacao
	{
		protected ProtocoloAutorizacao()
		{
		}

		public ProtocoloAutorizacao(string numeroProtocolo, string dataHoraAutorizacao)
		{
			NumeroProtocolo = numeroProtocolo;
			DataHoraAutorizacao = dataHoraAutorizacao;
		}

		public virtual string NumeroProtocolo { get; protected set; }

		public virtual string DataHoraAutorizacao { get; protected set; }
	}
}

using System;
using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Cancelamentos.Entidades
{
    /// <summary>
    /// Record of a sale's note cancellation, with the authority's protocol and the stored
    /// (compressed) XML of the cancellation event.
    /// </summary>
    public class Cancelamento : Entidade
    {
        protected Cancelamento()
        {
        }

        public Cancelamento(Venda venda, string motivo, string protocolo, DateTime dataHora, long? idArquivoXml)
        {
            IdArquivoXml = idArquivoXml;
            Venda = venda;
            Motivo = motivo;
            Protocolo = protocolo;
            DataHora = dataHora;
        }

        public virtual Venda Venda { get; protected set; }

        public virtual string Motivo { get; protected set; }

        public virtual string Protocolo { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        public virtual long? IdArquivoXml { get; protected set; }
    }
}

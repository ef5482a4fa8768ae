using System;
using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Inutilizacoes.Entidades
{
    /// <summary>
    /// A void of the numbers NumeracaoInicio to NumeracaoFim of a series. Homologada tells whether
    /// the authority accepted it; Venda is set when it voids a sale's unused number.
    /// </summary>
    public class Inutilizacao : Entidade
    {
        protected Inutilizacao()
        {
        }

        public Inutilizacao(string motivo, int serie, int numeracaoInicio, int numeracaoFim, Venda venda = null)
        {
            Motivo = motivo;
            Serie = serie;
            NumeracaoInicio = numeracaoInicio;
            NumeracaoFim = numeracaoFim;
            Venda = venda;
            DataCriacao = DateTime.Now;
        }

        public virtual DateTime DataCriacao { get; protected set; }

        public virtual bool Homologada { get; protected set; }

        public virtual string Motivo { get; protected set; }

        public virtual string MotivoFalhaHomologacao { get; protected set; }

        public virtual int Serie { get; protected set; }

        public virtual int NumeracaoInicio { get; protected set; }

        public virtual int NumeracaoFim { get; protected set; }

        public virtual Venda Venda { get; protected set; }

        /// <summary>
        /// Id of the stored (compressed) XML the authority returned.
        /// </summary>
        public virtual long? IdArquivoXml { get; protected set; }

        public virtual void Homologar(long? idArquivoXml)
        {
            Homologada = true;
            MotivoFalhaHomologacao = null;
            IdArquivoXml = idArquivoXml;
        }

        public virtual void FalhaNaHomologacao(string motivo)
        {
            Homologada = false;
            MotivoFalhaHomologacao = motivo;
        }
    }
}

/*
 * Flat row shape for a sale in a listing, with dates already held as strings and an optional
 * rejection reason.
 */
using PontoDeVenda.Dominio.Vendas.AcoesAplicaveis;
using PontoDeVenda.Dominio.Vendas.BuscaVendas;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Executor.Models.Vendas;
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.ListaVendas
{
    public class VendaListagemModel
    {
        public long IdVenda { get; set; }
        /// <summary>
        /// Serie and Numero are nullable, so a row can carry neither.
        /// </summary>
        public int? Serie { get; set; }
        public int? Numero { get; set; }
        public string DataFinalizacao { get; set; }
        public string DataAutorizacao { get; set; }
        public string DescricaoConsumidor { get; set; }
        public decimal ValorTotal { get; set; }
        /// <summary>
        /// Situacao and AcoesAplicaveis come from domain types, so the row exposes the domain's own
        /// status and action values.
        /// </summary>
        public SituacaoVenda Situacao { get; set; }
        public IList<AcaoAplicavelVenda> AcoesAplicaveis { get; set; }
        public VendaOrigemModel VendaOriginal { get; set; }
        /// <summary>
        /// Left null when there is no rejection to show.
        /// </summary>
        public MotivoNaoAutorizacaoModel MotivoNaoAutorizacao { get; set; }
    }

    public class MotivoNaoAutorizacaoModel
    {
        public string Descricao { get; set; }
        /// <summary>
        /// Nullable, so a reason can be shown without a SEFAZ code.
        /// </summary>
        public int? CodigoSEFAZ { get; set; }
        public string DataHoraOcorrencia { get; set; }
    }
}

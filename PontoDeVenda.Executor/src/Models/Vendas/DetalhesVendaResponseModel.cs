/*
 * Read-only detail view of a sale. The top model holds display strings for the emission
 * environment, the highlighted document and e-mail, the status, totals and extra information, plus
 * a contingency flag. It also nests the consumer, the fiscal note, the items and the payments.
 * Amounts and quantities travel as preformatted strings. Item tax classification keeps the
 * domain's CFOP and enum types.
 */
using System.Collections.Generic;
using PontoDeVenda.Executor.Models.Consumidores;

namespace PontoDeVenda.Executor.Models.Vendas
{
   public class DetalhesVendaResponseModel
    {
        public string AmbienteEmissao { get; set; }
        public string DocumentoDestacadoNota { get; set; }
        public string EmailDestacadoNota { get; set; }
        public string Situacao { get; set; }
        public string ValorTotal { get; set; }
        public string ValorTroco { get; set; }
        public string TotalDesconto { get; set; }
        public string InformacoesAdicionais { get; set; }
        /// <summary>
        /// The contingency flag is the only boolean here; every other status field is text.
        /// </summary>
        public bool EmissaoEmContingencia { get; set; }

        public ConsumidorResponseModel Consumidor { get; set; }
        public NotaResponseModel Nota { get; set; }
        public IList<ItemResponseModel> Itens { get; set; }
        public IList<PagamentoResponseModel> Pagamentos { get; set; } 
    }

    public class ItemResponseModel
    {
        /// <summary>
        /// Quantity and money fields are strings for display; any arithmetic must use the source
        /// values, not these.
        /// </summary>
        public string Quantidade { get; set; }
        public string ValorTotal { get; set; }
        public string ValorDesconto { get; set; }
        public string Vendedor { get; set; }

        public string CodigoProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public string ReferenciaProduto { get; set; }

        public string ValorUnitario { get; set; }
        public string UnidadeComercial { get; set; }
        /// <summary>
        /// CFOP and origin are always present. Csosn and Cst are nullable, so an item may carry
        /// either, both or neither.
        /// </summary>
        public Dominio.TransacoesVarejo.CFOP Cfop { get; set; }
        public Dominio.Produtos.Enums.CsosnICMS? Csosn { get; set; }
        public Dominio.Produtos.Enums.CstICMS? Cst { get; set; }
        public Dominio.Produtos.Enums.OrigemMercadoria OrigemMercadoria { get; set; }
        /// <summary>
        /// The ICMS total, base and rate are also carried as display text.
        /// </summary>
        public string TotalIcms { get; set; }
        public string ValorBaseCalculoIcms { get; set; }
        public string AliquotaIcms { get; set; }
    }

    public class PagamentoResponseModel
    {
        public string TipoPagamento { get; set; }
        public string Valor { get; set; }
        public string Descricao { get; set; }
    }

    public class NotaResponseModel
    {
        /// <summary>
        /// Series and number are nullable, so a note that has no numbering yet can still be shown.
        /// </summary>
        public int? Serie { get; set; }
        public int? Numero { get; set; }
        /// <summary>
        /// Emission and authorization times are strings, already formatted for display.
        /// </summary>
        public string DataHoraEmissao { get; set; }
        public string Chave { get; set; }
        public string NumeroProtocoloAutorizacao { get; set; }
        public string DataHoraAutorizacao { get; set; }
        public string UrlConsultaNfce { get; set; }
    }
}

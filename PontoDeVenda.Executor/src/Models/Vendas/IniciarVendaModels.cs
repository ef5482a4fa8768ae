/*
 * Models for opening a sale for editing. The request carries only the inherited optional sale id.
 * The response returns numeric totals, change and remaining amount, the highlighted document and
 * e-mail, and the editable items, payments and consumer. VendaOrigemModel copies the series and
 * number from an existing sale's note.
 */
using System.Collections.Generic;
using PontoDeVenda.Dominio.Pagamentos.Enums;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Executor.Models.Vendedores;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Models.Vendas
{
    public class VendaOrigemModel
    {
        public int Serie { get; private set; }
        public int Numero { get; private set; }

        /// <summary>
        /// Reads Nota.Serie.Value and Nota.Numero.Value, so the original sale needs a note with
        /// both set. A null value throws InvalidOperationException, and a null note throws
        /// NullReferenceException.
        /// </summary>
        public VendaOrigemModel(Venda vendaOriginal)
        {
            Serie = vendaOriginal.Nota.Serie.Value;
            Numero = vendaOriginal.Nota.Numero.Value;
        }
    }

    /// <summary>
    /// Adds no members; binding fills only the inherited nullable IdVenda.
    /// </summary>
    public class IniciarVendaRequestModel : OperacaoVendaRequestModel
    {        
    }

    public class IniciarVendaResponseModel
    {
        /// <summary>
        /// Unlike the detail models, amounts here are decimals, not preformatted strings.
        /// </summary>
        public long IdVenda { get; set; }
        public decimal ValorTotalVenda { get; set; }
        public decimal ValorTroco { get; set; }
        public decimal ValorRestante { get; set; }
        public string DocumentoDestacadoNota { get; set; }
        public string EmailDestacadoNota { get; set; }
        public IList<ItemParaEdicaoVendaModel> Itens { get; set; }
        public IList<PagamentoParaEdicaoVendaModel> Pagamentos { get; set; }
        public ConsumidorParaEdicaoVendaModel Consumidor { get; set; }
    }

    public class ConsumidorParaEdicaoVendaModel
    {
        public long Id { get; set; }
        public string Nome { get; set; }
        public string CpfCnpj { get; set; }
    }

    public class ItemParaEdicaoVendaModel
    {
        public long IdItem { get; set; }
        public long IdProduto { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal Quantidade { get; set; }
        /// <summary>
        /// Computed on each read from Quantidade by a shared formatting extension; it has no
        /// setter, so it always follows Quantidade.
        /// </summary>
        public string QuantidadeFormatada { get { return Quantidade.FormatarQuantidadeParaExibicao(); } }
        public string CodigoInterno { get; set; }
        public decimal ValorUnitario { get; set; }
        public string Descricao { get; set; }
        public VendedorModel Vendedor { get; set; }
    }

    public class PagamentoParaEdicaoVendaModel
    {
        public long Id { get; set; }
        public decimal Valor { get; set; }
        public string Descricao { get; set; }
        public TipoPagamento TipoPagamento { get; set; }
    }
}

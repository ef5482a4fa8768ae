/*
 * Requests a payment on a sale. IdVenda, Valor and TipoPagamento are required, and Descricao is
 * optional. Valor has no range attribute, and TipoPagamentoEnum is a plain nullable cast that does
 * not check for a defined member.
 */
using PontoDeVenda.Dominio.Pagamentos.Enums;
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.PagamentosVenda
{
    public class AdicionarPagamentoVendaRequestModel
    {
        [Required(ErrorMessage = "O IdVenda é obrigatório.")]
        public long? IdVenda { get; set; }
        [Required(ErrorMessage = "O Valor é obrigatório.")]
        public decimal? Valor { get; set; }
        [Required(ErrorMessage = "O TipoPagamento é obrigatório.")]
        public int? TipoPagamento { get; set; }
        public TipoPagamento? TipoPagamentoEnum { get { return (TipoPagamento?)TipoPagamento; } }
        public string Descricao { get; set; }
    }
}

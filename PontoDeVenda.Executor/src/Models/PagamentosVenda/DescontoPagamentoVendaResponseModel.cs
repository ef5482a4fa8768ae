/*
 * Reports the effect of a discount on a payment: remaining balance, discount applied and change,
 * each nullable.
 */
namespace PontoDeVenda.Executor.Models.PagamentosVenda
{
    public class DescontoPagamentoVendaResponseModel
    {
        public decimal? ValorRestante { get; set; }
        public decimal? DescontoAplicado { get; set; }
        public decimal? ValorTroco { get; set; }
    }
}

/*
 * Reports a payment's remaining balance, change and discount, each nullable.
 */
namespace PontoDeVenda.Executor.Models.PagamentosVenda
{
    public class PagamentoVendaResponseModel
    {
        public decimal? ValorRestante { get; set; }
        public decimal? ValorTroco { get; set; }
        public decimal? ValorDesconto { get; set; }
    }
}

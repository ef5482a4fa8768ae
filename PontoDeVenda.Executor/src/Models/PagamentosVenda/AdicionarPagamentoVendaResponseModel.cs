/*
 * Answers an added payment with the new payment's id, plus the remaining balance and the change,
 * either of which may be null.
 */
namespace PontoDeVenda.Executor.Models.PagamentosVenda
{
    public class AdicionarPagamentoVendaResponseModel
    {
        public long IdPagamentoVenda { get; set; }
        public decimal? ValorRestante { get; set; }
        public decimal? ValorTroco { get; set; }
    }
}

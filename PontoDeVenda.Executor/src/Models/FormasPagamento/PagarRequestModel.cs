/*
 * Pairs a payment amount with the remaining amount of the sale.
 */
namespace PontoDeVenda.Executor.Models.FormasPagamento
{
	public class PagarRequestModel
	{
		public decimal ValorPagamento { get; set; }

		public decimal ValorRestante { get; set; }
	}
}

/*
 * Asks for credit installment options for a given IdBandeira and payment amount.
 */
namespace PontoDeVenda.Executor.Models.FormasPagamento
{
	public class ParcelamentoCreditoRequestModel
	{
		public string IdBandeira { get; set; }
		public decimal ValorPagamento { get; set; }
	}
}

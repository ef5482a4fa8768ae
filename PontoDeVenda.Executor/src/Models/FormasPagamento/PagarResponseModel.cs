/*
 * Result of a payment: the amount paid, plus a remaining amount and a change amount, either of
 * which may be absent.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.FormasPagamento
{
	public class PagarResponseModel
	{
		public decimal? ValorRestante { get; set; }

		public decimal? ValorTroco { get; set; }

		public decimal ValorPagamento { get; set; }
	}
}

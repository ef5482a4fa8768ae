/*
 * Describes a payment against a sale by payment condition, IdBandeira, number of installments and
 * amount. IdVenda is nullable.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.PagamentosVenda
{
	public class PagamentoVendaRequestModel
	{
		public long? IdVenda { get; set; }
		public string IdCondicaoPagamento { get; set; }
		public string IdBandeira { get; set; }
		public int NumeroParcelas { get; set; }
		public decimal Valor { get; set; }
	}
}

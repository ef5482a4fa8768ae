/*
 * Lists installment options, each with its payment-form id, installment number and installment
 * value. It also carries the maximum number of installments allowed.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.FormasPagamento
{
	public class ParcelamentoCreditoResponseModel
	{
		public IList<Parcelamento> Parcelamentos { get; set; }
		public int NumeroMaximoParcelas { get; set; }
	}

	public class Parcelamento
	{
		public long IdFormaPagamento { get; set; }
		public int NumeroParcela { get; set; }
		public decimal ValorParcela { get; set; }
	}
}

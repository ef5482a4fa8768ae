/*
 * Identifies a payment to remove from a sale. Both ids are nullable so that Required can flag
 * either one when it is missing.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.PagamentosVenda
{
	public class ExcluirPagamentoVendaRequestModel
	{
		[Required(ErrorMessage = "O IdVenda é obrigatório.")]
		public long? IdVenda { get; set; }

		[Required(ErrorMessage = "O IdPagamentoVenda é obrigatório.")]
		public long? IdPagamentoVenda { get; set; }
	}
}

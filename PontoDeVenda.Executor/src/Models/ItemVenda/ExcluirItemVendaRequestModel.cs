/*
 * Identifies a sale item to delete. The ids are nullable so that Required can flag a missing
 * IdItem or IdVenda.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.ItemVenda
{
	public class ExcluirItemVendaRequestModel
	{
		[Required(ErrorMessage = "O IdItem é obrigatório")]
		public long? IdItem { get; set; }

		[Required(ErrorMessage = "O IdVenda é obrigatório")]
		public long? IdVenda { get; set; }
	}
}

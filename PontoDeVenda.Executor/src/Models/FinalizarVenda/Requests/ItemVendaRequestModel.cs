/*
 * Describes one sold item by product id and quantity, with an optional discount value.
 */
namespace PontoDeVenda.Executor.Models.FinalizarVenda.Requests
{
	public class ItemVendaRequestModel
	{
		public string IdProduto { get; set; }
		public decimal Quantidade { get; set; }
		public decimal? ValorDesconto { get; set; }
	}
}

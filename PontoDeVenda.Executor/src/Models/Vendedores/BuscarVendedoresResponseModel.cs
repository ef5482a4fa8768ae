/*
 * Wraps a list of VendedorModel entries for the response.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.Vendedores
{
	public class BuscarVendedoresResponseModel
	{
		public IList<VendedorModel> Vendedores { get; set; }
	}
}

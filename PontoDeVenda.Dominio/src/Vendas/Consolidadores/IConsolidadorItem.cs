/*
 * Builds a sale item from its summarized form, or rebuilds an item that is already in a sale.
 */
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Vendas.Consolidadores
{
	internal interface IConsolidadorItem
	{
		Item ConsolidarItem(Venda venda, ItemResumido itemResumido);

		void ReconsolidarItem(Venda venda, Item item);
	}
}

/*
 * Paged search of finalized sales, with a filtered count for paging and an unfiltered count of
 * emitted sales.
 */
using System.Collections.Generic;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Vendas.BuscaVendas
{
	public interface IBuscadorVendas
	{
		IList<Venda> BuscarVendasFinalizadas(int pagina, int quantidadeItensPagina, IFiltroVenda filtro);

		long ObterTotalVendas(IFiltroVenda filtro);

		long ObterTotalVendasEmitidas();
	}
}

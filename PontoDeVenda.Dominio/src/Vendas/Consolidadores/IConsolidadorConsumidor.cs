/*
 * Fills consumer data into a sale, either from a consumer id or from the sale alone.
 */
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Vendas.Consolidadores
{
	public interface IConsolidadorConsumidor
	{
		void ConsolidarInformacoesBasicasDoConsumidor(Venda venda, long idConsumidor);

		void ConsolidarConsumidorNaVenda(Venda venda);
	}
}

/*
 * Sale search criteria: optional period bounds, consumer document, and a flag for sales pending
 * correction only.
 */
using System;

namespace PontoDeVenda.Dominio.Vendas.BuscaVendas
{
	public interface IFiltroVenda
	{
		DateTime? PeriodoInicio { get; }

		DateTime? PeriodoFim { get; }

		string DocumentoConsumidor { get; }

		bool SomenteVendasPendentesCorrecao { get; }
	}
}

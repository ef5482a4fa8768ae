/*
 * Carries the filters for a paged sale search: an optional date range, a consumer document and a
 * flag, added to the paged-search base and exposed through IFiltroVenda.
 */
using PontoDeVenda.Dominio.Vendas.BuscaVendas;
using System;

namespace PontoDeVenda.Executor.Models.ListaVendas
{
    public class BuscarVendasPaginadoRequestModel : BuscaPaginadaRequestModel, IFiltroVenda
    {
        public DateTime? PeriodoInicio { get; set; }

        public DateTime? PeriodoFim { get; set; }

        public string DocumentoConsumidor { get; set; }

        /// <summary>
        /// A plain bool, so it defaults to false when the request leaves it out.
        /// </summary>
        public Boolean SomenteVendasPendentesCorrecao { get; set; }
    }
}

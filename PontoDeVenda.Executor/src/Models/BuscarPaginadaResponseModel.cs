/*
 * A generic page of search results, holding one page of records and the number of records found.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models
{
    public class BuscarPaginadaResponseModel<T> where T : class
    {
        public IList<T> Registros { get; set; }
        public long QuantidadeRegistrosEncontrados { get; set; }
    }
}

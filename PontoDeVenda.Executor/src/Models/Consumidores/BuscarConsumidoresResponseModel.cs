/*
 * One page of short consumer entries, together with the number of consumers matched by the search.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.Consumidores
{
    public class BuscarConsumidoresResponseModel
    {
        public IList<ConsumidorResumido> Consumidores { get; set; }

        public long QuantidadeConsumidoresEncontrados { get; set; }
    }
}

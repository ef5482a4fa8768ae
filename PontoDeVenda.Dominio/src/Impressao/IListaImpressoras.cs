/*
 * Contract that returns the available printers as a list of ImpressoraMarca.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Dominio.Impressao
{
    public interface IListaImpressoras
    {
        IList<ImpressoraMarca> BuscarImpressoras();
    }
}

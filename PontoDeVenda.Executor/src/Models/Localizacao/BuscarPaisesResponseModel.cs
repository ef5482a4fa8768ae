/*
 * Returns the country list as PaisModel code-and-name entries.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.Localizacao
{
    public class BuscarPaisesResponseModel
    {
        public IList<PaisModel> Paises { get; set; }
    }
}

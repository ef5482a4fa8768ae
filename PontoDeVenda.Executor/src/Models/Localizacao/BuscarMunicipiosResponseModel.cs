/*
 * Returns the municipality list as MunicipioModel code-and-name entries.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.Localizacao
{
    public class BuscarMunicipiosResponseModel
    {
        public IList<MunicipioModel> Municipios { get; set; }
    }
}

/*
 * Location repository over IRepositorioBase<long>: municipalities by state or code, a dedicated
 * foreign municipality, and countries as a list, by code, or Brazil directly.
 */
using System.Collections.Generic;
using Belririx.Repositorios;
using PontoDeVenda.Dominio.Consumidores.Enderecos;

namespace PontoDeVenda.Dominio.Localizacao
{
    public interface IRepositorioLocalizacao : IRepositorioBase<long>
    {
        IList<Municipio> BuscarMunicipiosDoEstado(Estado estado);
        Municipio BuscarMunicipioEstrangeiro();
        Municipio ObterMunicipio(int codigoMunicipio);

        IList<Pais> BuscarPaises();
        Pais ObterPais(int codigoPais);
        Pais ObterPaisBrasil();
    }
}

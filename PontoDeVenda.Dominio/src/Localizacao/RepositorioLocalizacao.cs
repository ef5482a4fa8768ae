/*
 * Answers location lookups for municipalities and countries. Each method hands a predicate on
 * state or code to the inherited repository query helpers and returns their result directly, with
 * no caching or extra filtering here.
 */
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using System;
using System.Collections.Generic;

namespace PontoDeVenda.Dominio.Localizacao
{
    public class RepositorioLocalizacao : Belririx.NHibernate.Repositorios.Repositorio, IRepositorioLocalizacao
    {
        /// <summary>
        /// Country code that ObterPaisBrasil compares against Pais.Codigo.
        /// </summary>
        private const Int32 CodigoBrasil = 1058;

        #region IRepositorioLocalizacao Members

        public IList<Municipio> BuscarMunicipiosDoEstado(Estado estado)
        {
            return BuscarTodos<Municipio>(m => m.Estado == estado);
        }

        public Municipio BuscarMunicipioEstrangeiro()
        {
            // The foreign municipality is found by its Estado value EX, not by a code.
            return BuscarUm<Municipio>(m => m.Estado == Estado.EX);
        }

        public Municipio ObterMunicipio(Int32 codigoMunicipio)
        {
            return BuscarUm<Municipio>(o => o.Codigo == codigoMunicipio);
        }

        public Pais ObterPais(Int32 codigoPais)
        {
            return BuscarUm<Pais>(o => o.Codigo == codigoPais);
        }

        public IList<Pais> BuscarPaises()
        {
            return ObterTodos<Pais>();
        }

        public Pais ObterPaisBrasil()
        {
            return BuscarUm<Pais>(o => o.Codigo == CodigoBrasil);
        }

        #endregion
    }
}

using Belririx.Core;
using Belririx.Core.Dominio.Entidades;
using Belririx.NHibernate;
using Belririx.Repositorios;
using PontoDeVenda.Dominio;
using PontoDeVenda.Dominio.EmpresaEmissora;
using System;
using System.Collections.Generic;

namespace PontoDeVenda.IntegracaoGalnovan.Repositorios
{
    /// <summary>
    /// Order matters: Integrar dispatches on this value and treats anything past TerceiraFase as
    /// finished.
    /// </summary>
    public enum FaseAtual
    {
        PrimeiraFase,
        SegundaFase,
        TerceiraFase,
        Completou
    }
    
    public interface IRepositorioEntidadeIntegracaoGalnovan
    {
        IEnumerable<TEntidade> ObterEntidades<TEntidade>() where TEntidade : class, IEntidade<long>, IEntidadeIntegracao;
        /// <summary>
        /// Entity-side counterpart used by Integrar after each accepted send; the shown callers
        /// pass one entity id at a time.
        /// </summary>
        void MarcarEntidadesIntegradas<TEntidade>(long id) where TEntidade : class, IEntidade<long>, IEntidadeIntegracao;
        bool TerminouDeIntegrar<TEntidade>() where TEntidade : class, IEntidade<long>, IEntidadeIntegracao;
        bool TerminouDeIntegrarVendas();
        long Contar<TEntidade>(System.Linq.Expressions.Expression<Func<TEntidade, bool>> exp = null) where TEntidade : class, IEntidade<long>, IEntidadeIntegracao;
        long? ObterCnpjEmpresa();
        void SalvarDadosBloqueio(bool onboardingCompleto, DateTime dataBloqueio);
        bool EmpresaSat();
    }
}

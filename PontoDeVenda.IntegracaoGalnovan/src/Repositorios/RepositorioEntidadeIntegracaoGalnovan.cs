/*
 * Tracks which records of each entity type still await sending, using each entity's Integrada
 * flag, and stores the blocking data returned for the company. FaseAtual names the steps of the
 * migration, ending in Completou. Counts and reads go through IRepositorio, while marking a record
 * as sent runs a direct update on the current NHibernate session. The company-level reads use the
 * first Empresa row returned, so they assume that row is the company in use.
 */
using Belririx.Core;
using Belririx.Core.Dominio.Entidades;
using Belririx.NHibernate;
using Belririx.Repositorios;
using PontoDeVenda.Dominio;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Vendas.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PontoDeVenda.IntegracaoGalnovan.Repositorios
{
    /// <summary>
    /// No explicit values, so the members number 0 to 3 in declaration order; Integrar handles the
    /// first three and treats anything else as finished.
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
        void MarcarEntidadesIntegradas<TEntidade>(long id) where TEntidade : class, IEntidade<long>, IEntidadeIntegracao;
        bool TerminouDeIntegrar<TEntidade>() where TEntidade : class, IEntidade<long>, IEntidadeIntegracao;
        bool TerminouDeIntegrarVendas();
        long Contar<TEntidade>(System.Linq.Expressions.Expression<Func<TEntidade, bool>> exp = null) where TEntidade : class, IEntidade<long>, IEntidadeIntegracao;
        long? ObterCnpjEmpresa();
        void SalvarDadosBloqueio(bool onboardingCompleto, DateTime dataBloqueio);
        bool EmpresaSat();
    }

    /// <summary>
    /// Pending entities are those with Integrada false. Marking is an update of its own, outside
    /// any transaction, because Integrar marks each entity right after its accepted send.
    /// </summary>
    internal class RepositorioEntidadeIntegracaoGalnovan : IRepositorioEntidadeIntegracaoGalnovan
    {
        private readonly IRepositorio repositorio;

        public RepositorioEntidadeIntegracaoGalnovan(IRepositorio repositorio)
        {
            this.repositorio = repositorio;
        }

        public IEnumerable<TEntidade> ObterEntidades<TEntidade>() where TEntidade : class, IEntidade<long>, IEntidadeIntegracao
        {
            // An empty result means nothing of this type is left to send.
            return repositorio.BuscarTodos<TEntidade>(e => !e.Integrada);
        }

        public void MarcarEntidadesIntegradas<TEntidade>(long id) where TEntidade : class, IEntidade<long>, IEntidadeIntegracao
        {
            // HQL bulk update built from the type's full name and keyed by id, run on the default
            // factory's current session rather than through IRepositorio; an id that matches no
            // row changes zero rows without error.
            NHibernateSessionFactory.CurrentFor(NHibernateSessionFactory.DefaultFactoryKey)
                .CreateQuery("update " + typeof(TEntidade).FullName + " set Integrada = :integrada where Id = :id")
                .SetParameter("integrada", true)
                .SetParameter("id", id)
                .ExecuteUpdate();
        }

        public bool TerminouDeIntegrar<TEntidade>() where TEntidade : class, IEntidade<long>, IEntidadeIntegracao
        {
            // Also true when the type has no rows at all, since that count is zero as well.
            return repositorio.Contar<TEntidade>(e => !e.Integrada) == 0;
        }

        /// <summary>
        /// The sales the third phase sends: authorized or issued in contingency, with protocol and
        /// stored XML, finalized from 2019 on.
        /// </summary>
        public bool TerminouDeIntegrarVendas()
        {
            // True once no sale meeting all these conditions is still pending; pending sales
            // outside the conditions never hold this result back.
            return repositorio.Contar<Venda>(e => !e.Integrada
                && e.Nota.ProtocoloAutorizacao.NumeroProtocolo != null && e.Nota.IdArquivoAutorizacao != null
                && (e.StatusNFCe == StatusNotaConsumidor.Autorizada || e.StatusNFCe == StatusNotaConsumidor.EmitidaEmContingencia)
                && e.DataFinalizacao >= new DateTime(2019, 1, 1)) == 0;
        }

        public long Contar<TEntidade>(System.Linq.Expressions.Expression<Func<TEntidade, bool>> exp = null) where TEntidade : class, IEntidade<long>, IEntidadeIntegracao
        {
            // A null filter counts every row of the type, so AtualizarMetricas gets totals and
            // integrated counts from this same method.
            return exp == null ? repositorio.Contar<TEntidade>() : repositorio.Contar(exp);
        }

        public long? ObterCnpjEmpresa()
        {
            // Null when no Empresa row exists, which makes AtualizarMetricas and ConsultarBloqueio
            // return early.
            return repositorio.ObterTodos<Empresa>().FirstOrDefault()?.Cnpj;
        }

        public void SalvarDadosBloqueio(bool onboardingCompleto, DateTime dataBloqueio)
        {
            // First throws when no company exists; ConsultarBloqueio only reaches this after
            // ObterCnpjEmpresa found one.
            var empresa = repositorio.ObterTodos<Empresa>().First();
            // Replaces any earlier blocking data with a new object instead of editing it in place.
            empresa.DadosBloqueio = new DadosBloqueio(onboardingCompleto, dataBloqueio);
            repositorio.SalvarOuAtualizar(empresa);
        }

        /// <summary>
        /// The point of sale issues NFC-e only; no company here emits through SAT.
        /// </summary>
        public bool EmpresaSat()
        {
            return false;
        }
    }
}

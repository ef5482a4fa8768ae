/*
 * Adapts the shared repository-test base to stateful NHibernate sessions. NUnit calls
 * InitializeDatabase before each test, which runs PrepararTabelas, and calls Shutdown after each
 * test, which runs FinalizarTeste. The overrides hand the base the connection, criteria and cache
 * clearing of the current stateful session for each configuration's DataBaseFactoryKey. Subclasses
 * still supply LoadTestData.
 */
using System.Collections.Generic;
using System.Data;
using Belririx.NHibernate;
using NHibernate;
using NHibernate.Metadata;
using NUnit.Framework;

namespace Belririx.Test.Repositorios
{
    /// <summary>
    /// Stateful-session base: NUnit runs setup before and cleanup after each test.
    /// </summary>
    public abstract class RepositorioTesteBase<T> : RepositorioTesteBaseBase<T>
    {
        protected RepositorioTesteBase()
        {
        }

        protected RepositorioTesteBase(ILimpadorBanco limpadorBanco)
            : base(limpadorBanco)
        {
        }

        /// <summary>
        /// With a script finder the base builds the schema from that script file instead of from
        /// the mappings.
        /// </summary>
        protected RepositorioTesteBase(ILimpadorBanco limpadorBanco, IBuscadorScriptVersaoAtual buscadorScriptVersaoAtual)
            : base(limpadorBanco, buscadorScriptVersaoAtual)
        {
        }


        [SetUp]
        public void InitializeDatabase()
        {
            PrepararTabelas();
        }
        [TearDown]
        public void Shutdown()
        {
            FinalizarTeste();
        }

        protected override void ExecutarEmTransacao(System.Action acao)
        {
            // Each call opens its own unit of work, and the using block disposes it after the
            // action even when the action throws.
            using (var unitOfWork = new UnitOfWorkFactory().Criar())
                unitOfWork.ExecutarEmTransacao(acao);
        }

        /// <summary>
        /// Clearing the first-level cache after commit makes later reads hit the database instead
        /// of cached entities.
        /// </summary>
        protected override void LimparSessao(ConfiguracaoNHibernateBase config)
        {
            NHibernateSessionFactory.CurrentFor(config.DataBaseFactoryKey).Clear();
        }

        protected override IDbConnection ObterConexao(ConfiguracaoNHibernateBase config)
        {
            // The base runs schema export and script commands on this connection, so they share
            // the current session of that key.
            return NHibernateSessionFactory.CurrentFor(config.DataBaseFactoryKey).Connection;
        }

        protected override ICriteria CriarCriteria(ConfiguracaoNHibernateBase config, KeyValuePair<string, IClassMetadata> entry)
        {
            // The base's mapping check caps this criteria at zero rows and only checks that the
            // query runs.
            return NHibernateSessionFactory.CurrentFor(config.DataBaseFactoryKey).CreateCriteria(entry.Value.MappedClass);
        }
    }
}

/*
 * Plays the same role as the stateful base but on stateless sessions: NUnit setup and teardown run
 * PrepararTabelas and FinalizarTeste around each test. Each override reads the current stateless
 * session for a configuration's DataBaseFactoryKey. There is no constructor taking a script
 * finder.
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
    /// Stateless-session base; sessions, connections and criteria come from the stateless session
    /// for each key.
    /// </summary>
    public abstract class RepositorioTesteBaseStateless<T> : RepositorioTesteBaseBase<T>
    {
        protected RepositorioTesteBaseStateless()
        {
        }

        protected RepositorioTesteBaseStateless(ILimpadorBanco limpadorBanco): base(limpadorBanco)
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
            // CriarStateless gives a stateless unit of work, matching the sessions the other
            // overrides read.
            using (var unitOfWork = new UnitOfWorkFactory().CriarStateless())
                unitOfWork.ExecutarEmTransacao(acao);
        }

        /// <summary>
        /// A stateless session holds no first-level cache, so there is nothing to clear.
        /// </summary>
        protected override void LimparSessao(ConfiguracaoNHibernateBase config)
        {
        }

        protected override IDbConnection ObterConexao(ConfiguracaoNHibernateBase config)
        {
            // Schema export and script commands from the base run on this stateless session's
            // connection.
            return NHibernateSessionFactory.CurrentStatelessFor(config.DataBaseFactoryKey).Connection;
        }

        protected override ICriteria CriarCriteria(ConfiguracaoNHibernateBase config, KeyValuePair<string, IClassMetadata> entry)
        {
            // The base's mapping check sends its zero-row query for each mapped class through the
            // stateless session.
            return NHibernateSessionFactory.CurrentStatelessFor(config.DataBaseFactoryKey).CreateCriteria(entry.Value.MappedClass);
        }
    }
}

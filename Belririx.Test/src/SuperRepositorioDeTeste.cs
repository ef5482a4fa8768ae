/*
 * Gives tests the current NHibernate session, stateful or stateless, for a factory key, by default
 * the same key LimpadorBanco uses. Each read of Session asks NHibernateSessionFactory again, so
 * nothing is cached here.
 */
using Belririx.NHibernate;
using NHibernate;

namespace Belririx.Test
{
    public class SuperRepositorioDeTeste
    {
        private readonly string factoryKey;

        public SuperRepositorioDeTeste()
        {
            this.factoryKey = "nhibernate.current_session";
        }

        public SuperRepositorioDeTeste(string factoryKey)
        {
            this.factoryKey = factoryKey;
        }

        public ISession Session { get { return NHibernateSessionFactory.CurrentFor(factoryKey); } }
    }

    public class SuperRepositorioDeTesteStateless
    {
        private readonly string factoryKey;

        /// <summary>
        /// Stateless counterpart with the same default key, also looked up again on each access.
        /// </summary>
        public IStatelessSession Session { get { return NHibernateSessionFactory.CurrentStatelessFor(factoryKey); } }

        public SuperRepositorioDeTesteStateless()
        {
            this.factoryKey = "nhibernate.current_session";
        }

        public SuperRepositorioDeTesteStateless(string factoryKey)
        {
            this.factoryKey = factoryKey;
        }
    }
}

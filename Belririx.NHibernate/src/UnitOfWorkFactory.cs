/*
 * Hands out a new stateful or stateless unit of work per call, for the default factory key or a
 * given one. Nesting is worked out by the units themselves.
 */
using Belririx.Repositorios;

namespace Belririx.NHibernate
{
    public class UnitOfWorkFactory : IUnitOfWorkFactory
    {
        public IUnitOfWork Criar()
        {
            return Criar(NHibernateSessionFactory.DefaultFactoryKey);
        }

        public IUnitOfWork Criar(string dataBaseFatoryKey)
        {
            return new UnitOfWork(dataBaseFatoryKey);
        }

        public IStatelessUnitOfWork CriarStateless()
        {
            return CriarStateless(NHibernateSessionFactory.DefaultFactoryKey);
        }

        public IStatelessUnitOfWork CriarStateless(string dataBaseFatoryKey)
        {
            return new StatelessUnitOfWork(dataBaseFatoryKey);
        }
    }
}

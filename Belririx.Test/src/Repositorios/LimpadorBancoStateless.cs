/*
 * Variant of LimpadorBanco that works through the stateless session under DataBaseFactoryKey.
 * LimparTabelas deletes every listed table, one transaction each, and Obterconexao hands
 * RemoverTabelas the stateless session's connection.
 */
using System.Collections.Generic;
using System.Data;
using NHibernate;
using NHibernate.Metadata;

namespace Belririx.Test.Repositorios
{
    public class LimpadorBancoStateless : LimpadorBanco
    {
        /// <summary>
        /// Passes no pre-deletion commands, so only the listed deletes run.
        /// </summary>
        public LimpadorBancoStateless(IList<string> listaTabelas): base(listaTabelas)
        {
            
        }

        public override void LimparTabelas()
        {
            // The using block disposes the stateless session once all tables are emptied.
            using (var session = Belririx.NHibernate.NHibernateSessionFactory.CurrentStatelessFor(DataBaseFactoryKey))
                foreach (var tabela in listaTabelas)
                {
                    using (var trans = session.BeginTransaction())
                    {   
                        Belririx.NHibernate.NHibernateSessionFactory.CurrentStatelessFor(DataBaseFactoryKey).CreateSQLQuery("delete from " + tabela).ExecuteUpdate();
                        trans.Commit();
                    }
                }
        }

        protected override IDbConnection Obterconexao()
        {
            return Belririx.NHibernate.NHibernateSessionFactory.CurrentStatelessFor(DataBaseFactoryKey).Connection;
        }
    }
}

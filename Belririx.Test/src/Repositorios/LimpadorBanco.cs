/*
 * Empties or drops a fixed list of tables through the NHibernate session registered under
 * DataBaseFactoryKey. LimparTabelas first runs the optional raw SQL commands, then one delete per
 * table, each committed in its own transaction. RemoverTabelas drops each listed table that
 * exists, using the connection from the overridable Obterconexao.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Belririx.NHibernate;
using NHibernate;
using NHibernate.Impl;
using NUnit.Framework;

namespace Belririx.Test.Repositorios
{
    public class LimpadorBanco: ILimpadorBanco
    {
        /// <summary>
        /// Holds the caller's list itself, so RemoverTabelaDaListaDeTabelas changes that list too.
        /// </summary>
        protected readonly IList<string> listaTabelas;
        private readonly IList<string> comandosSqlPreExclusao;

        public string DataBaseFactoryKey { get; set; }

        public LimpadorBanco(IList<string> listaTabelas, IList<string> comandosSqlPreExclusao = null)
        {
            this.listaTabelas = listaTabelas;
            this.comandosSqlPreExclusao = comandosSqlPreExclusao;
            // Default key; set another before the cleaner runs to use a session factory registered
            // under that key.
            DataBaseFactoryKey = "nhibernate.current_session";
        }

        public virtual void LimparTabelas()
        {
            using (var session = NHibernateSessionFactory.CurrentFor(DataBaseFactoryKey))
            {
                if (comandosSqlPreExclusao != null)
                    foreach (var comando in comandosSqlPreExclusao)
                        ExecutarEmTransacao(session, comando);

                // Tables are emptied in list order with a commit per statement, so a failure
                // leaves the earlier deletes committed.
                foreach (var tabela in listaTabelas)
                    ExecutarEmTransacao(session, "delete from " + tabela);
            }
        }

        private void ExecutarEmTransacao(ISession session, string comando)
        {
            using (var transacao = session.BeginTransaction())
            {
                NHibernateSessionFactory.CurrentFor(DataBaseFactoryKey).CreateSQLQuery(comando).ExecuteUpdate();
                transacao.Commit();
            }
        }

        public void RemoverTabelaDaListaDeTabelas(string nome)
        {
            // Removes only the first match; a name not in the list is ignored.
            listaTabelas.Remove(nome);
        }

        public void RemoverTabelas()
        {
            foreach (var tabela in listaTabelas)
            {
                var connection = Obterconexao();
                var command = connection.CreateCommand();
                // SQL Server syntax. For table Cliente the text is IF EXISTS (...
                // OBJECT_ID(N'Cliente')) DROP TABLE Cliente, so tables that do not exist are
                // skipped.
                command.CommandText = string.Format("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'{0}')) DROP TABLE {0}", tabela);
                command.ExecuteNonQuery();
            }
        }

        protected virtual IDbConnection Obterconexao()
        {
            return NHibernateSessionFactory.CurrentFor(DataBaseFactoryKey).Connection;
        }
       
    }
}

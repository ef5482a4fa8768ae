/*
 * Test database configuration whose commit and begin go through the current session of
 * DataBaseFactoryKey on the calling thread. IniciarTransacao must run before FazerCommit, on the
 * same thread.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Belririx.NHibernate;
using NHibernate;
using FluentNHibernate.Automapping;

namespace Belririx.Test.Repositorios
{
    /// <summary>
    /// Configuration whose test transaction runs on the current stateful session of its key.
    /// </summary>
    public class ConfiguracaoNHibernate : ConfiguracaoNHibernateBase
    {
        public ConfiguracaoNHibernate(string arquivoConfiguracao, IList<Type> mappingAssemblies, bool recriarBancoDeDados = true,
            AutoPersistenceModel autoPersistenceModel = null, Assembly conventionAssembly = null, ILimpadorBanco limpadorBanco = null)
            : base(arquivoConfiguracao, mappingAssemblies, recriarBancoDeDados, autoPersistenceModel, conventionAssembly, limpadorBanco)
        {
        }

        public override void FazerCommit()
        {
            // Commits whatever transaction the session holds, which is the one IniciarTransacao
            // began.
            NHibernateSessionFactory.CurrentFor(DataBaseFactoryKey).GetCurrentTransaction().Commit();
        }

        public override void IniciarTransacao()
        {
            // The transaction object is not kept; FazerCommit finds it again through the session.
            NHibernateSessionFactory.CurrentFor(DataBaseFactoryKey).BeginTransaction();
        }
    }
}

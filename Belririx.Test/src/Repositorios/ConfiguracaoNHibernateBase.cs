using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using FluentNHibernate.Automapping;

namespace Belririx.Test.Repositorios
{
    /// <summary>
    /// One NHibernate configuration used by the repository test bases: its config file, mapping
    /// types, factory key and cleaner.
    /// </summary>
    public abstract class ConfiguracaoNHibernateBase
    {
        protected ConfiguracaoNHibernateBase(string arquivoConfiguracao, IList<Type> mappingAssemblies, bool recriarBancoDeDados,
            AutoPersistenceModel autoPersistenceModel, Assembly conventionAssembly, ILimpadorBanco limpadorBanco)
        {
            ArquivoConfiguracao = arquivoConfiguracao;
            MappingAssemblies = new List<Type>(mappingAssemblies);
            RecriarBancoDeDados = recriarBancoDeDados;
            AutoPersistenceModel = autoPersistenceModel;
            ConventionAssembly = conventionAssembly;
            LimpadorBanco = limpadorBanco;
            DataBaseFactoryKey = "nhibernate.current_session";
        }

        public string DataBaseFactoryKey { get; protected set; }

        public string ArquivoConfiguracao { get; private set; }

        public IList<Type> MappingAssemblies { get; private set; }

        public bool RecriarBancoDeDados { get; private set; }

        public AutoPersistenceModel AutoPersistenceModel { get; private set; }

        public Assembly ConventionAssembly { get; private set; }

        public ILimpadorBanco LimpadorBanco { get; set; }

        public IBuscadorScriptVersaoAtual BuscadorScriptVersaoAtual { get; set; }

        public abstract void FazerCommit();

        public abstract void IniciarTransacao();

        /// <summary>
        /// No views by default; a configuration whose schema has views drops and recreates them here.
        /// </summary>
        public virtual void DroparViews(IDbConnection conexao)
        {
        }

        public virtual void CriarViews(IDbConnection conexao)
        {
        }
    }
}

/*
 * Base for repository tests over one or more NHibernate configurations, starting with a default
 * built for type T. PrepararTabelas, under a lock, builds the session factories and the schema
 * once per process, either by exporting the mappings or by running a SQL script, and records this
 * in ControleBancoCriado. On every call it then empties the tables of each configuration, opens a
 * transaction in each and calls LoadTestData. FinalizarTeste runs TearDown and closes all
 * sessions, and subclasses supply the session-specific steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Belririx.NHibernate;
using Belririx.NHibernate.SessionStorages;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Linq;
using NHibernate.Metadata;
using NHibernate.Tool.hbm2ddl;
using NUnit.Framework;
using FluentNHibernate.Cfg.Db;

namespace Belririx.Test.Repositorios
{
    public abstract class RepositorioTesteBaseBase<T>
	{
        /// <summary>
        /// Static in a generic class, so each closed type T has its own lock, while the
        /// ControleBancoCriado flag it guards is shared by all of them.
        /// </summary>
        private static readonly object sync = new object();
        private readonly IList<ConfiguracaoNHibernateBase> configuracoesNHibernate = new List<ConfiguracaoNHibernateBase>();
        /// <summary>
        /// Both storages are created only by the call that builds the factories; otherwise they
        /// stay null.
        /// </summary>
        private ThreadStatelessSessionStorage statelessStorage;
        private ThreadSessionStorage storage;
        /// <summary>
        /// When false, the factories are built but no schema is made and the created flag stays
        /// false, so the next PrepararTabelas builds them again.
        /// </summary>
        protected bool DeveCriarEstruturaBancoDados = true;
        private readonly ConfiguracaoNHibernateBase configPadrao;

        #region Protegidos

        protected RepositorioTesteBaseBase()
        {
            // The virtual getter runs from the constructor, so an override executes before the
            // subclass constructor body has set its fields.
            configPadrao = ConfiguracaoNHibernatePadrao;
            AdicionarConfiguracaoNHibernate(configPadrao);
        }

        protected RepositorioTesteBaseBase(ILimpadorBanco limpadorBanco)
        {
            configPadrao = ConfiguracaoNHibernatePadrao;
            configPadrao.LimpadorBanco = limpadorBanco;
            AdicionarConfiguracaoNHibernate(configPadrao);
        }

        protected RepositorioTesteBaseBase(ILimpadorBanco limpadorBanco, IBuscadorScriptVersaoAtual buscadorScriptVersaoAtual)
        {
            configPadrao = ConfiguracaoNHibernatePadrao;
            configPadrao.LimpadorBanco = limpadorBanco;
            configPadrao.BuscadorScriptVersaoAtual = buscadorScriptVersaoAtual;
            AdicionarConfiguracaoNHibernate(configPadrao);
        }

        protected abstract void LimparSessao(ConfiguracaoNHibernateBase config);
        protected abstract void ExecutarEmTransacao(Action acao);
        protected abstract void LoadTestData();
        protected abstract IDbConnection ObterConexao(ConfiguracaoNHibernateBase config);
        protected abstract ICriteria CriarCriteria(ConfiguracaoNHibernateBase config, KeyValuePair<string, IClassMetadata> entry);

        protected virtual ConfiguracaoNHibernateBase ConfiguracaoNHibernatePadrao
        {
            get { return new ConfiguracaoNHibernate("NHibernateSQLServer.config", new[] { typeof(T) }); }
        }

        public void AdicionarConfiguracaoNHibernate(ConfiguracaoNHibernateBase config)
        {
            this.configuracoesNHibernate.Add(config);
        }

        /// <summary>
        /// For each configuration it commits, clears the session through LimparSessao and starts a
        /// new transaction, in that order.
        /// </summary>
        protected void FazerCommitEIniciarUmaNovaTransacao()
        {
            foreach (var config in this.configuracoesNHibernate)
            {
                config.FazerCommit();
                LimparSessao(config);
                config.IniciarTransacao();
            }
        }

        protected void PrepararTabelas()
        {
            lock (sync)
            {
                if (!ControleBancoCriado.BancoFoiCriado)
                {
                    statelessStorage = new ThreadStatelessSessionStorage();
                    storage = new ThreadSessionStorage();

                    foreach (var config in this.configuracoesNHibernate)
                    {
                        if (MappingAssembliesAdicionais != null)
                            foreach (var x in MappingAssembliesAdicionais)
                                config.MappingAssemblies.Add(x);

                        var mappingAssemblies = config.MappingAssemblies.Select(x => x.Assembly.GetName().Name).ToArray();
                        var cfg = IniciarSessionFactory(config, mappingAssemblies);

                        var connection = ObterConexao(config);
                        if (DeveCriarEstruturaBancoDados)
                        {
                            // With a script finder the schema comes from its SQL file; without
                            // one, it comes from the NHibernate mappings.
                            if (config.BuscadorScriptVersaoAtual == null)
                                CriarBancoUtilizandoMapeamento(config, cfg, connection);
                            else
                                CriarBancoUtilizandoScript(config, connection);
                        }
                    }
                }
            }

            // Runs on every call, outside the lock: the cleaners empty the tables before each
            // transaction starts, and then the test data loads.
            foreach (var config in this.configuracoesNHibernate)
            {
                config.LimpadorBanco.LimparTabelas();
                config.IniciarTransacao();
            }

            LoadTestData();
        }

        #endregion

        #region Privados



        protected virtual void TearDown()
        {
        }

        protected void FinalizarTeste()
        {
            TearDown();
            NHibernateSessionFactory.CloseAllSessions();
        }

        protected Configuration IniciarSessionFactory(ConfiguracaoNHibernateBase config, string[] mappingAssemblies)
        {
            return NHibernateSessionFactory.InitStatefullStateless(config.DataBaseFactoryKey, statelessStorage, storage, mappingAssemblies, config.AutoPersistenceModel, config.ArquivoConfiguracao, null, null, (IPersistenceConfigurer)null, config.ConventionAssembly);
        }

        /// <summary>
        /// The private setter leaves this null unless a subclass overrides it, and PrepararTabelas
        /// then skips it.
        /// </summary>
        [Obsolete("Utilizar propriedade ConfiguracaoNHibernatePadrao ao invés do MappingAssembliesAdicionais")]
        protected virtual IList<Type> MappingAssembliesAdicionais { get; private set; }

        private void CriarBancoUtilizandoScript(ConfiguracaoNHibernateBase config, IDbConnection connection)
        {
            // With RecriarBancoDeDados false nothing is run, yet the flag is set, so the existing
            // database is used as it stands.
            if (config.RecriarBancoDeDados)
            {
                config.LimpadorBanco.RemoverTabelas();
                ExecutarOsComandosDoScript(config.BuscadorScriptVersaoAtual.CaminhoDoArquivoScript, connection);
                VerificarMapeamento(config);
            }

            ControleBancoCriado.BancoFoiCriado = true;
        }

        private void VerificarMapeamento(ConfiguracaoNHibernateBase config)
        {
            var metadata = NHibernateSessionFactory.CurrentFor(config.DataBaseFactoryKey).SessionFactory.GetAllClassMetadata();
            foreach (var entry in metadata)
            {
                // Asks each mapped class for at most zero rows, so a query runs against the
                // script-built tables and List throws where the mapping expects a table or column
                // the script did not create.
                CriarCriteria(config, entry).SetMaxResults(0).List();
            }
        }

        private void CriarBancoUtilizandoMapeamento(ConfiguracaoNHibernateBase config, Configuration cfg, IDbConnection connection)
        {
            if (config.RecriarBancoDeDados)
            {
                // Views are dropped before the schema export and created again after it, on the
                // new tables.
                config.DroparViews(connection);
                var exporter = new SchemaExport(cfg);
                // The arguments print the DDL to the console, execute it, and drop and then
                // create; the connection must be a DbConnection or the cast throws.
                exporter.Execute(true, true, false, (System.Data.Common.DbConnection)connection, null);
                config.CriarViews(connection);
            }

            ControleBancoCriado.BancoFoiCriado = true;
        }

        private void ExecutarOsComandosDoScript(string arquivoDeScript, IDbConnection connection)
        {
            var script = File.ReadAllText(arquivoDeScript);
            // Splits only where a semicolon ends a CRLF line: A;\r\nB;\r\n gives A, B and an empty
            // last piece, while a file with LF endings stays one command.
            var commands = Regex.Split(script, @";\r\n");

            commands.ToList().ForEach(s => ExecutarComandoDoScript(s, connection));
        }

        private void ExecutarComandoDoScript(string comando, IDbConnection connection)
        {
            // Removes each whole word GO, case-sensitively, anywhere in the piece; pieces left
            // empty after trimming are not executed.
            var commandText = Regex.Replace(comando, @"\bGO\b", string.Empty);
            commandText = commandText.Trim();
            if (!string.IsNullOrEmpty(commandText))
            {                               
                var command = connection.CreateCommand();
                command.CommandText = commandText;
                command.ExecuteNonQuery();
            }
        }
        #endregion
    }

    public interface IBuscadorScriptVersaoAtual
    {
        string CaminhoDoArquivoScript { get; }
    }

    public static class ControleBancoCriado
    {
        /// <summary>
        /// Process-wide: once true, no later PrepararTabelas builds factories or schema again for
        /// any configuration or T.
        /// </summary>
        public static bool BancoFoiCriado;
    }
}

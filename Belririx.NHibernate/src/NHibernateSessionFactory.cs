/*
 * Builds NHibernate session factories, registers each under a string key with its session
 * storages, and returns the calling thread's session for a key, opening a new one when none is
 * stored or the stored one is closed. Init or InitStatefullStateless must run for a key before
 * CurrentFor or CurrentStatelessFor; otherwise the dictionary lookups throw KeyNotFoundException.
 * The three dictionaries are static and shared by all threads. Registrar writes them under a lock,
 * but the readers do not take it. Sessions stay in their storages, and the closing methods dispose
 * only the sessions those storages return to the calling thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Belririx.Core;
using Belririx.NHibernate.SessionStorages;
using FluentNHibernate.Automapping;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using NHibernate.Cfg;

namespace Belririx.NHibernate
{
    /// <summary>
    /// Holds one session factory per key and hands out the current thread's session for that key,
    /// opening a new one when there is none or the stored one was closed.
    /// </summary>
    public static class NHibernateSessionFactory
    {
        public const string DefaultFactoryKey = "nhibernate.current_session";

        private static readonly Dictionary<string, ISessionFactory> sessionFactories = new Dictionary<string, ISessionFactory>();
        private static readonly Dictionary<string, ThreadSessionStorage> storages = new Dictionary<string, ThreadSessionStorage>();
        private static readonly Dictionary<string, ThreadStatelessSessionStorage> statelessStorages = new Dictionary<string, ThreadStatelessSessionStorage>();

        /// <summary>
        /// Builds the factory from the access information (NHibernate properties and connection
        /// string) and the fluent maps of the assemblies at the given file paths.
        /// </summary>
        public static void Init(string key, ThreadSessionStorage storage, string[] mappingAssemblies, IInformacoesAcessoABanco informacoesAcessoABanco)
        {
            var configuracao = new Configuration();
            // Enumerating the access information yields property names; each name is then looked
            // up for its value.
            foreach (var propriedade in informacoesAcessoABanco)
            {
                // Properties without a value (e.g. proxyfactory.factory_class) keep NHibernate's default.
                var valor = informacoesAcessoABanco.ObterPropriedades(propriedade);
                if (!string.IsNullOrEmpty(valor))
                    configuracao.SetProperty(propriedade, valor);
            }
            // Set after the loop, so this connection string replaces any connection string
            // property the loop copied.
            configuracao.SetProperty(global::NHibernate.Cfg.Environment.ConnectionString, informacoesAcessoABanco.ConnectionString);

            // The mappings are added to the configuracao object passed in, so the built factory
            // includes them even though BuildConfiguration's result is not kept.
            Fluently.Configure(configuracao)
                .Mappings(m =>
                {
                    // These entries are file paths loaded with LoadFrom, unlike the assembly names
                    // InitStatefullStateless passes to Assembly.Load.
                    foreach (var arquivo in mappingAssemblies)
                        m.FluentMappings.AddFromAssembly(Assembly.LoadFrom(arquivo));
                })
                .BuildConfiguration();

            // A null stateless storage makes Registrar store a fresh one, so CurrentStatelessFor
            // also works for keys set up here.
            Registrar(key, configuracao.BuildSessionFactory(), storage, null);
        }

        /// <summary>
        /// Builds the factory for stateful and stateless sessions from an NHibernate config file
        /// (relative to the application directory) and the maps of the assemblies with the given
        /// names. validatorCfgFile is not used: no validator is configured.
        /// </summary>
        public static Configuration InitStatefullStateless(string key, ThreadStatelessSessionStorage statelessStorage, ThreadSessionStorage storage,
            string[] mappingAssemblies, AutoPersistenceModel autoPersistenceModel, string cfgFile, IDictionary<string, string> cfgProperties,
            string validatorCfgFile, IPersistenceConfigurer persistenceConfigurer, Assembly conventionAssembly)
        {
            var configuracao = new Configuration();
            // A relative cfgFile is resolved against the application base directory, not the
            // working directory.
            if (cfgFile != null)
                configuracao.Configure(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cfgFile));
            // Added after the file is read, so a property named in both takes the dictionary's
            // value.
            if (cfgProperties != null)
                configuracao.AddProperties(cfgProperties);

            var fluently = Fluently.Configure(configuracao);
            if (persistenceConfigurer != null)
                fluently.Database(persistenceConfigurer);

            configuracao = fluently.Mappings(m =>
                {
                    // Assembly names, not file paths; each must be loadable by name.
                    foreach (var nomeAssembly in mappingAssemblies)
                        m.FluentMappings.AddFromAssembly(Assembly.Load(nomeAssembly));
                    if (conventionAssembly != null)
                        m.FluentMappings.Conventions.AddAssembly(conventionAssembly);
                    if (autoPersistenceModel != null)
                        m.AutoMappings.Add(autoPersistenceModel);
                })
                .BuildConfiguration();

            Registrar(key, configuracao.BuildSessionFactory(), storage, statelessStorage);
            return configuracao;
        }

        private static void Registrar(string key, ISessionFactory sessionFactory, ThreadSessionStorage storage, ThreadStatelessSessionStorage statelessStorage)
        {
            lock (sessionFactories)
            {
                // Registering an existing key again replaces its factory and storages.
                sessionFactories[key] = sessionFactory;
                storages[key] = storage;
                // Storing an empty storage instead of null lets CloseAllSessions and
                // FecharSessaoStateless read every entry without a null check.
                statelessStorages[key] = statelessStorage ?? new ThreadStatelessSessionStorage();
            }
        }

        public static ISession CurrentFor(string key)
        {
            var storage = storages[key];
            var sessao = storage.GetSessionForKey(key);
            // A session closed by FecharSessao or CloseAllSessions is still stored, so this check
            // replaces it on the next call.
            if (sessao == null || !sessao.IsOpen)
            {
                sessao = sessionFactories[key].OpenSession();
                storage.SetSessionForKey(key, sessao);
            }
            return sessao;
        }

        public static IStatelessSession CurrentStatelessFor(string key)
        {
            var storage = statelessStorages[key];
            var sessao = storage.GetSessionForKey(key);
            if (sessao == null || !sessao.IsOpen)
            {
                sessao = sessionFactories[key].OpenStatelessSession();
                storage.SetSessionForKey(key, sessao);
            }
            return sessao;
        }

        public static ISessionFactory GetDefaultSessionFactory()
        {
            // Throws KeyNotFoundException unless a factory was registered under DefaultFactoryKey.
            return sessionFactories[DefaultFactoryKey];
        }

        /// <summary>
        /// Closes every session of the current thread; an open transaction is rolled back.
        /// </summary>
        public static void CloseAllSessions()
        {
            // The IsOpen filter runs lazily, so a session reached through two storages is disposed
            // once and then skipped.
            foreach (var storage in storages.Values.Distinct())
                foreach (var sessao in storage.GetAllSessions().Where(s => s.IsOpen))
                    sessao.Dispose();

            foreach (var storage in statelessStorages.Values.Distinct())
                foreach (var sessao in storage.GetAllSessions().Where(s => s.IsOpen))
                    sessao.Dispose();
        }

        /// <summary>
        /// Disposes the session but leaves it stored; the next CurrentFor sees it closed and opens
        /// a new one.
        /// </summary>
        internal static void FecharSessao(string key)
        {
            var sessao = storages[key].GetSessionForKey(key);
            if (sessao != null && sessao.IsOpen)
                sessao.Dispose();
        }

        internal static void FecharSessaoStateless(string key)
        {
            var sessao = statelessStorages[key].GetSessionForKey(key);
            if (sessao != null && sessao.IsOpen)
                sessao.Dispose();
        }
    }
}

/*
 * Base for repository tests. It gives the base test class a database cleaner over the listed
 * tables and an NHibernate configuration built from NHibernate.config and the mapping types each
 * subclass returns. GerarScripts builds a separate configuration with Fluent mappings loaded from
 * those types' assemblies and exports the schema through an open session's connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FluentNHibernate.Automapping;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using Belririx.Test.Repositorios;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using Varejo.BancoDados.Setup.Mapeamentos;

namespace Varejo.BancoDados.Testes
{
    public abstract class RepositorioTesteBaseVarejo<T> : RepositorioTesteBase<T>
    {
        private static readonly IList<string> Tabelas = new List<string>()
        {
            "CONFIGURACAO_EMAIL",
            "AGENDAMENTO_EMAIL_NFCE",
            "CONSUMIDOR",
            "ENDERECO",
            "VENDEDOR",
            "PRODUTO",
            "CONFIGURACAO",
            "PAGAMENTO",
            "ITEM",
            "MOTIVO_NAO_AUTORIZACAO",
            "CANCELAMENTO",
            "VENDA",
            "CERTIFICADO",
            "EMPRESA",
            "MUNICIPIO",
            "PAIS",
            "TRANSACAO_VAREJO",
            "UNIDADE_MEDIDA",
            "GALNOVAN_IMAGEM",
            "GALNOVAN_ARQUIVOS",
            "INUTILIZACAO"
        };

        /// <summary>
        /// The field is static, so every test class shares one cleaner. Besides the tables, the
        /// cleaner gets a statement that sets VENDA.ID_VENDA_ORIGEM to null on every row.
        /// </summary>
        private static readonly ILimpadorBanco LimpadorBanco = new LimpadorBanco(Tabelas, new[]
        {
            "update venda set ID_VENDA_ORIGEM = null"
        });

        protected RepositorioTesteBaseVarejo():base(LimpadorBanco)
        {
        }

        protected abstract IList<Type> TiposMapeamento();

        protected override ConfiguracaoNHibernateBase ConfiguracaoNHibernatePadrao
        {
            get
            {
                // A new configuration is built on every read of this property, and each build
                // calls TiposMapeamento again.
                return new ConfiguracaoNHibernate("NHibernate.config", TiposMapeamento(), false, null, null, LimpadorBanco);
            }
        }

        protected void GerarScripts()
        {
            var config = CarregarConfiguracaoNHibernate();
            // The session factory is built here only to open a connection for the export.
            var session = config.BuildSessionFactory();

            using (var s = session.OpenSession())
            {
                var schemaExport = new SchemaExport(config);
                // Execute(true, true, false, ...) prints the DDL to the console and also runs it,
                // dropping and recreating the schema on the session's connection.
                schemaExport.Execute(true, true, false, s.Connection, System.Console.Out);
            }
        }

        private Configuration CarregarConfiguracaoNHibernate()
        {

            var config = new NHibernate.Cfg.Configuration();
            // Base settings come from NHibernate.config, and the Fluent mappings are then added to
            // that same Configuration.
            config.Configure("NHibernate.config");

            var x = Fluently.Configure(config);

            config = x.Mappings(
                m =>
                {
                    var assembliesLocais = TiposMapeamento().Select(t => t.Assembly.Location);
                    foreach (var assemblyLocal in assembliesLocais)
                    {
                        var assembly = Assembly.LoadFrom(assemblyLocal);
                        m.FluentMappings.AddFromAssembly(assembly);
                    }
                }
            ).BuildConfiguration();
            return config;
        }
    }
}

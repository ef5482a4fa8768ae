/*
 * Turns a system name and NHibernate version into an InformacoesAcessoABanco ready for NHibernate
 * configuration. The public entry points load the settings file, look up the system's
 * ConfigBancoDados and pass it to Fabricar. Fabricar switches on TipoDoBanco to one builder per
 * provider family. Each builder creates the object, adds fixed defaults through
 * AdicionarPropriedade, and then calls AdicionarPropriedadesAvancadas, so user-defined properties
 * always come last. The connection string is not stored here: the returned object derives it later
 * from the same ConfigBancoDados. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using Belririx.Config.ConfiguracoesEdocs;
using Belririx.Config.Dominio;
using Belririx.Config.Servicos;

namespace Belririx.Config.Dominio
{
    /// <summary>
    /// Builds InformacoesAcessoABanco with the NHibernate properties for each supported database
    /// type.
    /// </summary>
    public class InformacoesAcessoABancoFactory : IInformacoesAcessoABancoFactory
    {
        /// <summary>
        /// NH33 and any unlisted version return null, so the proxy factory property is added with a
        /// null value.
        /// </summary>
        private string ObterProxyFactory(Enums.NHibernateVersion nHibernateVersion)
        {
            // Example: NH31 yields the Castle proxy factory name pinned to a strong-named assembly
            // version, while NH21 yields the same type without any version or key details.
            switch (nHibernateVersion)
            {
                case Enums.NHibernateVersion.NH21:
                        return "NHibernate.ByteCode.Castle.ProxyFactoryFactory, NHibernate.ByteCode.Castle";
                case Enums.NHibernateVersion.NH31:
                        return "NHibernate.ByteCode.Castle.ProxyFactoryFactory, NHibernate.ByteCode.Castle, Version=3.1.0.4000, Culture=neutral, PublicKeyToken=aa95f207798dfdb4";
                case Enums.NHibernateVersion.NH33:
                        return null;
                default:
                        return null;
            }
        }

        /// <summary>
        /// Unwraps the nullable version and delegates to the overload that takes a system name.
        /// NomeSistema must match a key in ConfiguracoesBanco, or the caller gets the empty
        /// fallback object.
        /// </summary>
        public InformacoesAcessoABanco ObterInformacoesAcessoABanco(ConfiguracaoSistema configuracaoSistema)
        {
            // Systems registered without a version, such as EmailPack, fail here.
            if (configuracaoSistema.VersaoNHibernate == null)
                throw new InvalidOperationException(String.Format(
                    "O sistema {0} não tem a versão do NHibernate configurada.", configuracaoSistema.NomeSistema));

            return ObterInformacoesAcessoABanco(configuracaoSistema.NomeSistema, configuracaoSistema.VersaoNHibernate.Value);
        }

        /// <summary>
        /// The two outcomes differ here. A system missing from the file yields an empty object,
        /// while a system that is present but has an unhandled TipoDoBanco makes Fabricar throw
        /// NotSupportedException.
        /// </summary>
        public InformacoesAcessoABanco ObterInformacoesAcessoABanco(string sistema, Enums.NHibernateVersion nHibernateVersion)
        {
            // The configuration file is read from the application base directory on every call.
            // Nothing is cached.
            var servicoConfig = new ArmazenadorBelririxConfig(AppDomain.CurrentDomain.BaseDirectory);
            var config = servicoConfig.Carregar();
            // A system that is not in the file gets an empty configuration with no properties, not
            // an exception.
            var acessoABanco = config.ConfiguracoesBanco.ContainsKey(sistema)
                                ? Fabricar(config.ConfiguracoesBanco[sistema], nHibernateVersion)
                                : new InformacoesAcessoABanco(new ConfigBancoDados());
            // The empty fallback has no properties. Enumerating it yields nothing, and
            // ObterPropriedades returns an empty string for every name.
            return acessoABanco;
        }

        /// <summary>
        /// Both Firebird dialects share these properties. The SQL dialect difference lives only in
        /// the connection string.
        /// </summary>
        private InformacoesAcessoABanco ObterInformacoesDoFirebird(ConfigBancoDados configBancoDados, Enums.NHibernateVersion nHibernateVersion)
        {
            var result = new InformacoesAcessoABanco(configBancoDados);
            result.AdicionarPropriedade("dialect", @"NHibernate.Dialect.FirebirdDialect");
            result.AdicionarPropriedade("connection.driver_class", @"NHibernate.Driver.FirebirdClientDriver");
            result.AdicionarPropriedade("connection.isolation", @"ReadCommitted");
            result.AdicionarPropriedade("query.substitutions", @"true 1, false 0, yes 1, no 0");
            result.AdicionarPropriedade("connection.provider", @"NHibernate.Connection.DriverConnectionProvider");
            // This key is always added, even when its value is null. A user property named
            // proxyfactory.factory_class in Propriedades therefore cannot override it:
            // AdicionarPropriedadesAvancadas would throw on the duplicate. The same holds for
            // every builder that sets this key.
            result.AdicionarPropriedade("proxyfactory.factory_class", ObterProxyFactory(nHibernateVersion));
            result.AdicionarPropriedade("show_sql", @"false");
            result.AdicionarPropriedade("use_outer_join", @"true");
            // Only the Firebird builder sets command_timeout. The other providers fall back to
            // whatever the driver uses unless Propriedades supplies one.
            result.AdicionarPropriedade("command_timeout", @"444");
            // Advanced properties are added last. One that repeats any name above throws
            // ArgumentException.
            AdicionarPropriedadesAvancadas(configBancoDados, result);
            return result;
        }

        private InformacoesAcessoABanco ObterInformacoesDoMySql(ConfigBancoDados configBancoDados, Enums.NHibernateVersion nHibernateVersion)
        {
            var result = new InformacoesAcessoABanco(configBancoDados);
            result.AdicionarPropriedade("dialect", @"NHibernate.Dialect.MySQLDialect");
            result.AdicionarPropriedade("connection.driver_class", @"NHibernate.Driver.MySqlDataDriver");
            result.AdicionarPropriedade("connection.provider", @"NHibernate.Connection.DriverConnectionProvider");
            result.AdicionarPropriedade("proxyfactory.factory_class", ObterProxyFactory(nHibernateVersion));
            // With on_close, the ADO.NET connection is held until the session closes. The SQL
            // Server and PostgreSQL builders use auto instead, and the remaining builders leave
            // release_mode unset.
            result.AdicionarPropriedade("connection.release_mode", @"on_close");
            // A value of none stops NHibernate from reading reserved words from the database
            // metadata for automatic quoting. The Oracle builder sets the same value.
            result.AdicionarPropriedade("hbm2ddl.keywords", @"none");
            AdicionarPropriedadesAvancadas(configBancoDados, result);
            return result;
        }

        private InformacoesAcessoABanco ObterInformacoesDoSQLServer(ConfigBancoDados configBancoDados, BancosSuportados modeloBanco, Enums.NHibernateVersion nHibernateVersion)
        {
            // Only the three SQL Server types are keys. Fabricar routes only those types here.
            var nomeDoDialeto = new Dictionary<BancosSuportados, string>
                                    {
                                        {BancosSuportados.SQLServer2000, @"NHibernate.Dialect.MsSql2000Dialect"},
                                        {BancosSuportados.SQLServer2005, @"NHibernate.Dialect.MsSql2005Dialect"},
                                        {BancosSuportados.SQLServer2008, @"NHibernate.Dialect.MsSql2008Dialect"}
                                    };

            var result = new InformacoesAcessoABanco(configBancoDados);
            // Example: TipoDoBanco SQLServer2005 looks up MsSql2005Dialect. An unmapped value
            // would raise KeyNotFoundException here, before any property is added.
            result.AdicionarPropriedade("dialect", nomeDoDialeto[modeloBanco]);
            result.AdicionarPropriedade("connection.driver_class", @"NHibernate.Driver.SqlClientDriver");
            result.AdicionarPropriedade("connection.provider", @"NHibernate.Connection.DriverConnectionProvider");
            result.AdicionarPropriedade("proxyfactory.factory_class", ObterProxyFactory(nHibernateVersion));
            result.AdicionarPropriedade("connection.release_mode", @"auto");
            // Lets NHibernate group up to 500 statements per batch. The PostgreSQL builder uses
            // the same size.
            result.AdicionarPropriedade("adonet.batch_size", @"500");
            // show_sql is true only for SQL Server and PostgreSQL. It is false for Firebird,
            // Oracle and Informix, and MySql and Sybase do not set it.
            result.AdicionarPropriedade("show_sql", @"true");
            AdicionarPropriedadesAvancadas(configBancoDados, result);
            return result;
        }

        private InformacoesAcessoABanco ObterInformacoesDoOracle(ConfigBancoDados configBancoDados, BancosSuportados tipoDoBanco, Enums.NHibernateVersion nHibernateVersion)
        {
            // Only the three Oracle types are keys. Fabricar routes only those types here.
            var nomeDoDialeto = new Dictionary<BancosSuportados, string>
                                    {
                                        {BancosSuportados.Oracle10g, @"NHibernate.Dialect.Oracle10gDialect"},
                                        {BancosSuportados.Oracle8i, @"NHibernate.Dialect.Oracle8iDialect"},
                                        {BancosSuportados.Oracle9i, @"NHibernate.Dialect.Oracle9iDialect"},
                                    };

            var result = new InformacoesAcessoABanco(configBancoDados);
            // Example: Oracle9i resolves to Oracle9iDialect. The initializer order differs from
            // the switch in Fabricar, but the lookup is by key, so order has no effect.
            result.AdicionarPropriedade("dialect", nomeDoDialeto[tipoDoBanco]);
            result.AdicionarPropriedade("connection.driver_class", @"NHibernate.Driver.OracleDataClientDriver");
            result.AdicionarPropriedade("connection.isolation", @"ReadCommitted");
            // Booleans map to 1/0, while yes/no map to 'Y'/'N'.
            result.AdicionarPropriedade("query.substitutions", @"true 1, false 0, yes 'Y', no 'N'");
            result.AdicionarPropriedade("hbm2ddl.keywords", @"none");
            result.AdicionarPropriedade("show_sql", @"false");
            // Limits outer-join fetching to one level of associations. The Informix builder sets
            // the same depth.
            result.AdicionarPropriedade("max_fetch_depth", @"1");
            result.AdicionarPropriedade("proxyfactory.factory_class", ObterProxyFactory(nHibernateVersion));
            AdicionarPropriedadesAvancadas(configBancoDados, result);
            return result;
        }
        
        /// <summary>
        /// Serves both PostGree and PostgreSql9SSL with identical properties. The connection string
        /// built for the two types is identical as well.
        /// </summary>
        private InformacoesAcessoABanco ObterInformacoesDoPostgree(ConfigBancoDados configBancoDados, Enums.NHibernateVersion nHibernateVersion)
        {
            var result = new InformacoesAcessoABanco(configBancoDados);
            result.AdicionarPropriedade("dialect", @"NHibernate.Dialect.PostgreSQLDialect");
            result.AdicionarPropriedade("connection.driver_class", @"NHibernate.Driver.NpgsqlDriver");
            result.AdicionarPropriedade("connection.provider", @"NHibernate.Connection.DriverConnectionProvider");
            result.AdicionarPropriedade("connection.release_mode", @"auto");
            result.AdicionarPropriedade("show_sql", @"true");
            result.AdicionarPropriedade("adonet.batch_size", @"500");
            result.AdicionarPropriedade("proxyfactory.factory_class", ObterProxyFactory(nHibernateVersion));
            AdicionarPropriedadesAvancadas(configBancoDados, result);
            return result;
        }

        /// <summary>
        /// Takes no NHibernate version and never sets proxyfactory.factory_class.
        /// </summary>
        private InformacoesAcessoABanco ObterInformacoesDoInformix(ConfigBancoDados configBancoDados)
        {
            var result = new InformacoesAcessoABanco(configBancoDados);
            result.AdicionarPropriedade("dialect", @"NHibernate.Dialect.InformixDialect1000");
            result.AdicionarPropriedade("connection.driver_class", @"NHibernate.Driver.IfxDriver");
            result.AdicionarPropriedade("connection.provider", @"NHibernate.Connection.DriverConnectionProvider");
            result.AdicionarPropriedade("connection.isolation", @"ReadCommitted");
            result.AdicionarPropriedade("show_sql", "false");
            result.AdicionarPropriedade("max_fetch_depth", "1");
            result.AdicionarPropriedade("proxyfactory.keywords", "none");
            // This builder never adds proxyfactory.factory_class, so for Informix alone that name
            // can be supplied through Propriedades without a duplicate-key exception.
            AdicionarPropriedadesAvancadas(configBancoDados, result);
            return result;
        }

        private InformacoesAcessoABanco ObterInformacoesDoSybase(ConfigBancoDados configBancoDados, Enums.NHibernateVersion nHibernateVersion)
        {
            var result = new InformacoesAcessoABanco(configBancoDados);
            result.AdicionarPropriedade("dialect", @"NHibernate.Dialect.SybaseSQLAnywhere12Dialect");
            result.AdicionarPropriedade("connection.driver_class", @"NHibernate.Driver.SybaseSQLAnywhereDotNet4Driver");
            result.AdicionarPropriedade("connection.provider", @"NHibernate.Connection.DriverConnectionProvider");
            result.AdicionarPropriedade("proxyfactory.factory_class", ObterProxyFactory(nHibernateVersion));
            // Written with '=' and ';', unlike the space-and-comma form used by Firebird and
            // Oracle. Both forms map true to 1 and false to 0.
            result.AdicionarPropriedade("query.substitutions", "true=1;false=0");
            AdicionarPropriedadesAvancadas(configBancoDados, result);
            return result;
        }

        /// <summary>
        /// Copies user-defined properties after the defaults. An empty or null dictionary adds
        /// nothing.
        /// </summary>
        private static void AdicionarPropriedadesAvancadas(ConfigBancoDados configBancoDados, InformacoesAcessoABanco result)
        {
            // The null check covers configurations saved without any Propriedades. The Count test
            // only skips a loop that would not run anyway.
            if (configBancoDados.Propriedades != null && configBancoDados.Propriedades.Count > 0)
            {
                // Entries are added in the dictionary's enumeration order. If one name repeats a
                // default, the resulting ArgumentException leaves the earlier entries in result,
                // but result is then never returned to the caller.
                foreach (var prop in configBancoDados.Propriedades)
                    result.AdicionarPropriedade(prop.Key, prop.Value);
            }
        }

        /// <summary>
        /// Public callers can pass a ConfigBancoDados that never came from the settings file, which
        /// skips the system lookup and the version check in the entry points.
        /// </summary>
        [Obsolete("Mudar para private. Utilizado o metodo 'ObterInformacoesAcessoABanco'")]
        public InformacoesAcessoABanco Fabricar(ConfigBancoDados configBancoDados, Enums.NHibernateVersion nHibernateVersion)
        {
            // The SQL Server and Oracle families receive TipoDoBanco so their builders can pick
            // the versioned dialect. The other families share one property set regardless of the
            // exact member.
            switch (configBancoDados.TipoDoBanco)
            {
                case BancosSuportados.Firebird:
                case BancosSuportados.FirebirdEmbedded:
                case BancosSuportados.FirebirdDialect1:
                    return ObterInformacoesDoFirebird(configBancoDados, nHibernateVersion);

                case BancosSuportados.MySql:
                    return ObterInformacoesDoMySql(configBancoDados, nHibernateVersion);

                case BancosSuportados.SQLServer2008:
                case BancosSuportados.SQLServer2005:
                case BancosSuportados.SQLServer2000:
                    return ObterInformacoesDoSQLServer(configBancoDados, configBancoDados.TipoDoBanco, nHibernateVersion);

                case BancosSuportados.Oracle10g:
                case BancosSuportados.Oracle9i:
                case BancosSuportados.Oracle8i:
                    return ObterInformacoesDoOracle(configBancoDados, configBancoDados.TipoDoBanco, nHibernateVersion);

                case BancosSuportados.PostGree:
                case BancosSuportados.PostgreSql9SSL:
                    return ObterInformacoesDoPostgree(configBancoDados, nHibernateVersion);
                
                case BancosSuportados.Informix:
                    return ObterInformacoesDoInformix(configBancoDados);

                case BancosSuportados.Sybase:
                    return ObterInformacoesDoSybase(configBancoDados, nHibernateVersion);

                // Any member not listed above, including a default or unset TipoDoBanco, ends
                // here, and the message names the value.
                default:
                    throw new NotSupportedException(string.Format("Banco de dados {0} não suportado!", configBancoDados.TipoDoBanco));
            }
        }
    }
}

/*
 * Turns a stored ConfiguracaoBanco into the NHibernate property set used to open sessions. The
 * public method copies the settings into a ConfigBancoDados, and a switch on the database type
 * then picks one builder per engine family. Each builder creates InformacoesAcessoABanco from that
 * ConfigBancoDados, adds its dialect, driver and tuning keys, and ends by calling
 * AdicionarPropriedadesAvancadas, so extra properties on the config are added after the builder's
 * own. Types with no case throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Belririx.Config.Dominio;
using InformacoesAcessoABanco = Belririx.Config.Dominio.InformacoesAcessoABanco;

namespace Varejo.BancoDados.Setup
{
    public static class ConfiguracoesBancoDados
    {
        public static InformacoesAcessoABanco ObterInformacoesAcessoAoBanco(ConfiguracaoBanco configuracaoBanco)
        {
            // NomeInstancia becomes Owner, and the NHibernate version is fixed to NHibernate4
            // rather than read from the stored settings. Fields not set here, such as
            // Propriedades, keep their ConfigBancoDados defaults.
            return ObterInformacoesAcessoAoBanco(new ConfigBancoDados()
            {
                EnderecoDoServidor = configuracaoBanco.Url,
                Porta = configuracaoBanco.Porta,
                Servico = configuracaoBanco.Servico,
                NHibernateVersion = Belririx.Config.Enums.NHibernateVersion.NHibernate4,
                Owner = configuracaoBanco.NomeInstancia,
                Senha = configuracaoBanco.Senha,
                Usuario = configuracaoBanco.Usuario,
                TipoDoBanco = configuracaoBanco.TipoBanco
            });
        }

        private static InformacoesAcessoABanco ObterInformacoesAcessoAoBanco(ConfigBancoDados configBancoDados)
        {
            // Engine versions that share a builder are grouped. The SQL Server and Oracle builders
            // also receive the exact type in order to choose the dialect; for example, Oracle9i
            // maps to Oracle9iDialect.
            switch (configBancoDados.TipoDoBanco)
            {
                case BancosSuportados.Firebird:
                // Embedded Firebird gets exactly the same properties as server Firebird; only the
                // type held in ConfigBancoDados differs.
                case BancosSuportados.FirebirdEmbedded:
                    return ObterInformacoesDoFirebird(configBancoDados);

                case BancosSuportados.MySql:
                    return ObterInformacoesDoMySql(configBancoDados);

                case BancosSuportados.SQLServer2000:
                case BancosSuportados.SQLServer2005:
                case BancosSuportados.SQLServer2008:
                    return ObterInformacoesDoSQLServer(configBancoDados, configBancoDados.TipoDoBanco);

                case BancosSuportados.Oracle8i:
                case BancosSuportados.Oracle9i:
                case BancosSuportados.Oracle10g:
                    return ObterInformacoesDoOracle(configBancoDados, configBancoDados.TipoDoBanco);

                case BancosSuportados.PostgreSql9SSL:
                    return ObterInformacoesDoPostgree(configBancoDados);

                case BancosSuportados.Sybase:
                    return ObterInformacoesDoSybase(configBancoDados);
                // Any BancosSuportados value without a case ends here, including one cast from an
                // unknown number in the settings.
                default:
                    throw new NotSupportedException(string.Format("Banco de dados {0} não suportado!",
                        configBancoDados.TipoDoBanco));
            }
        }

        private static InformacoesAcessoABanco ObterInformacoesDoFirebird(ConfigBancoDados configBancoDados)
        {
            // Each builder starts from the connection settings in ConfigBancoDados and layers
            // NHibernate keys on top of them.
            var resultado = new InformacoesAcessoABanco(configBancoDados);
            resultado.AdicionarPropriedade("dialect", "NHibernate.Dialect.FirebirdDialect");
            resultado.AdicionarPropriedade("connection.driver_class", "NHibernate.Driver.FirebirdClientDriver");
            resultado.AdicionarPropriedade("connection.isolation", "ReadCommitted");
            // HQL literals true/yes are written to SQL as 1, and false/no as 0.
            resultado.AdicionarPropriedade("query.substitutions", "true 1, false 0, yes 1, no 0");
            resultado.AdicionarPropriedade("connection.provider", "NHibernate.Connection.DriverConnectionProvider");
            // Every builder passes the proxy factory class as null; what a null value means is
            // left to AdicionarPropriedade.
            resultado.AdicionarPropriedade("proxyfactory.factory_class", null);
            resultado.AdicionarPropriedade("show_sql", "false");
            resultado.AdicionarPropriedade("use_outer_join", "true");
            resultado.AdicionarPropriedade("command_timeout", "444");
            // This is called last in every builder so that the per-config extras follow the fixed
            // keys.
            AdicionarPropriedadesAvancadas(configBancoDados, resultado);
            return resultado;
        }

        private static InformacoesAcessoABanco ObterInformacoesDoMySql(ConfigBancoDados configBancoDados)
        {
            var resultado = new InformacoesAcessoABanco(configBancoDados);
            resultado.AdicionarPropriedade("dialect", "NHibernate.Dialect.MySQLDialect");
            resultado.AdicionarPropriedade("connection.driver_class", "NHibernate.Driver.MySqlDataDriver");
            resultado.AdicionarPropriedade("connection.provider", "NHibernate.Connection.DriverConnectionProvider");
            resultado.AdicionarPropriedade("proxyfactory.factory_class", null);
            resultado.AdicionarPropriedade("connection.release_mode", "on_close");
            // Setting hbm2ddl.keywords to none disables NHibernate's reserved-word import and
            // automatic quoting at startup.
            resultado.AdicionarPropriedade("hbm2ddl.keywords", "none");
            AdicionarPropriedadesAvancadas(configBancoDados, resultado);
            return resultado;
        }

        private static InformacoesAcessoABanco ObterInformacoesDoSQLServer(ConfigBancoDados configBancoDados,
            BancosSuportados modeloBanco)
        {
            // The lookup holds only the three versions the switch routes here, so the indexer
            // finds a key on every call made from it.
            var dicionarioModelos = new Dictionary<BancosSuportados, string>
            {
                {BancosSuportados.SQLServer2000, "NHibernate.Dialect.MsSql2000Dialect"},
                {BancosSuportados.SQLServer2005, "NHibernate.Dialect.MsSql2005Dialect"},
                {BancosSuportados.SQLServer2008, "NHibernate.Dialect.MsSql2008Dialect"}
            };
            var resultado = new InformacoesAcessoABanco(configBancoDados);
            resultado.AdicionarPropriedade("dialect", dicionarioModelos[modeloBanco]);
            resultado.AdicionarPropriedade("connection.driver_class", "NHibernate.Driver.SqlClientDriver");
            resultado.AdicionarPropriedade("connection.provider", "NHibernate.Connection.DriverConnectionProvider");
            resultado.AdicionarPropriedade("proxyfactory.factory_class", null);
            // With release_mode auto, NHibernate picks when to release connections, unlike the
            // MySQL builder's on_close, which keeps the connection until the session closes.
            resultado.AdicionarPropriedade("connection.release_mode", "auto");
            // A batch size of 500 lets up to 500 inserts or updates travel in one round trip.
            resultado.AdicionarPropriedade("adonet.batch_size", "500");
            resultado.AdicionarPropriedade("show_sql", "true");
            AdicionarPropriedadesAvancadas(configBancoDados, resultado);
            return resultado;
        }

        private static InformacoesAcessoABanco ObterInformacoesDoOracle(ConfigBancoDados configBancoDados,
            BancosSuportados tipoDoBanco)
        {
            var dicionarioModelos = new Dictionary<BancosSuportados, string>
            {
                {BancosSuportados.Oracle10g, "NHibernate.Dialect.Oracle10gDialect"},
                {BancosSuportados.Oracle8i, "NHibernate.Dialect.Oracle8iDialect"},
                {BancosSuportados.Oracle9i, "NHibernate.Dialect.Oracle9iDialect"}
            };
            var resultado = new InformacoesAcessoABanco(configBancoDados);
            // As with SQL Server, the dialect comes from the exact version, e.g. Oracle10g gives
            // Oracle10gDialect.
            resultado.AdicionarPropriedade("dialect", dicionarioModelos[tipoDoBanco]);
            resultado.AdicionarPropriedade("connection.driver_class", "NHibernate.Driver.OracleDataClientDriver");
            resultado.AdicionarPropriedade("connection.isolation", "ReadCommitted");
            // Oracle maps yes/no to the characters 'Y' and 'N' instead of 1 and 0, while
            // true/false stay 1 and 0.
            resultado.AdicionarPropriedade("query.substitutions", "true 1, false 0, yes 'Y', no 'N'");
            resultado.AdicionarPropriedade("hbm2ddl.keywords", "none");
            resultado.AdicionarPropriedade("show_sql", "false");
            // A max_fetch_depth of 1 limits outer-join fetching to a single level of associations.
            resultado.AdicionarPropriedade("max_fetch_depth", "1");
            resultado.AdicionarPropriedade("proxyfactory.factory_class", null);
            AdicionarPropriedadesAvancadas(configBancoDados, resultado);
            return resultado;
        }

        /// <summary>
        /// Only the PostgreSql9SSL type reaches this builder; the properties do not vary by
        /// PostgreSQL version.
        /// </summary>
        private static InformacoesAcessoABanco ObterInformacoesDoPostgree(ConfigBancoDados configBancoDados)
        {
            var resultado = new InformacoesAcessoABanco(configBancoDados);
            resultado.AdicionarPropriedade("dialect", "NHibernate.Dialect.PostgreSQLDialect");
            resultado.AdicionarPropriedade("connection.driver_class", "NHibernate.Driver.NpgsqlDriver");
            resultado.AdicionarPropriedade("connection.provider", "NHibernate.Connection.DriverConnectionProvider");
            resultado.AdicionarPropriedade("connection.release_mode", "auto");
            resultado.AdicionarPropriedade("show_sql", "true");
            resultado.AdicionarPropriedade("adonet.batch_size", "500");
            resultado.AdicionarPropriedade("proxyfactory.factory_class", null);
            AdicionarPropriedadesAvancadas(configBancoDados, resultado);
            return resultado;
        }

        private static InformacoesAcessoABanco ObterInformacoesDoSybase(ConfigBancoDados configBancoDados)
        {
            var resultado = new InformacoesAcessoABanco(configBancoDados);
            resultado.AdicionarPropriedade("dialect", "NHibernate.Dialect.SybaseSQLAnywhere12Dialect");
            resultado.AdicionarPropriedade("connection.driver_class",
                "NHibernate.Driver.SybaseSQLAnywhereDotNet4Driver");
            resultado.AdicionarPropriedade("connection.provider", "NHibernate.Connection.DriverConnectionProvider");
            resultado.AdicionarPropriedade("proxyfactory.factory_class", null);
            // Sybase uses the true=1;false=0 form of substitutions rather than the comma-separated
            // lists used for Firebird and Oracle.
            resultado.AdicionarPropriedade("query.substitutions", "true=1;false=0");
            AdicionarPropriedadesAvancadas(configBancoDados, resultado);
            return resultado;
        }

        /// <summary>
        /// Copies every extra key/value pair from the config into the result, in the dictionary's
        /// enumeration order; a null or empty Propriedades adds nothing.
        /// </summary>
        private static void AdicionarPropriedadesAvancadas(ConfigBancoDados configBancoDados,
            InformacoesAcessoABanco resultado)
        {
            if (!Equals(configBancoDados.Propriedades, null))
            {
                if (configBancoDados.Propriedades.Count > 0)
                {
                    foreach (var item in configBancoDados.Propriedades)
                    {
                        resultado.AdicionarPropriedade(item.Key, item.Value);
                    }
                }
            }
        }
    }
}

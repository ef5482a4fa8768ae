/*
 * Wraps one ConfigBancoDados and builds a provider-specific connection string from it.
 * UtilizacaoDaConnectionStringOriginal decides whether that string is built from the fields,
 * extended with the custom string, or replaced by it. The class also keeps its own name/value
 * dictionary, filled by AdicionarPropriedade, read with ObterPropriedades and enumerated by key.
 * That dictionary is a separate instance from ConfigBancoDados.Propriedades, so properties held by
 * the configuration are not seen here.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Belririx.Config.Dominio
{
    public class InformacoesAcessoABanco : Core.IInformacoesAcessoABanco, IEnumerable<string>
    {
        /// <summary>
        /// Starts empty for each instance; only AdicionarPropriedade adds to it.
        /// </summary>
        private readonly PropriedadesConfigBancoDados propriedades = new PropriedadesConfigBancoDados();

        public InformacoesAcessoABanco(ConfigBancoDados configBancoDados)
        {
            ConfigBancoDados = configBancoDados;
        }

        public ConfigBancoDados ConfigBancoDados { get; private set; }

        /// <summary>
        /// Returns an empty string rather than null for an unknown name; a null name makes
        /// ContainsKey throw ArgumentNullException.
        /// </summary>
        public string ObterPropriedades(string index)
        {
            if (propriedades.ContainsKey(index))
                return propriedades[index];

            return string.Empty;
        }

        /// <summary>
        /// True as soon as any one of server, owner, user, password or custom string is non-empty;
        /// port, service and database type are not checked, so a configuration with only Porta set
        /// reads as having no configuration.
        /// </summary>
        public bool TemConfiguracao
        {
            get
            {
                return !string.IsNullOrEmpty(ConfigBancoDados.EnderecoDoServidor) ||
                       !string.IsNullOrEmpty(ConfigBancoDados.Owner) ||
                       !string.IsNullOrEmpty(ConfigBancoDados.Usuario) ||
                       !string.IsNullOrEmpty(ConfigBancoDados.Senha) ||
                       !string.IsNullOrEmpty(ConfigBancoDados.StringConexaoPersonalizada);
            }
        }

        public string ConnectionString
        {
            get
            {
                // Nada and any unlisted value use only the built string; Completar appends the
                // custom string to it, and Substituir returns the custom string alone.
                switch (ConfigBancoDados.UtilizacaoDaConnectionStringOriginal)
                {
                    case UtilizacaoDaConnectionStringOriginal.Nada:
                        return MontarStringConnection();
                    case UtilizacaoDaConnectionStringOriginal.Completar:
                        // The separator is added only when needed: Oracle and PostgreSQL strings
                        // already end with ';' and take the custom text directly, while MySql's
                        // 'Password=p' plus 'Pooling=false' becomes 'Password=p;Pooling=false'.
                        // The string is built again on each call.
                        if (MontarStringConnection().EndsWith(";"))
                            return string.Format("{0}{1}", MontarStringConnection(), ConfigBancoDados.StringConexaoPersonalizada);
                        return string.Format("{0};{1}", MontarStringConnection(), ConfigBancoDados.StringConexaoPersonalizada);
                    case UtilizacaoDaConnectionStringOriginal.Substituir:
                        // Every other field is ignored here; a null custom string makes the
                        // property return null.
                        return ConfigBancoDados.StringConexaoPersonalizada;
                    default:
                        return MontarStringConnection();
                }
            }
        }

        /// <summary>
        /// Dictionary.Add does not overwrite, so adding a name that already exists throws.
        /// </summary>
        public void AdicionarPropriedade(string nome, string valor)
        {
            propriedades.Add(nome, valor);
        }

        /// <summary>
        /// Picks the format from TipoDoBanco; any type without a case yields an empty string, and
        /// null fields format as empty text.
        /// </summary>
        private string MontarStringConnection()
        {
            switch (ConfigBancoDados.TipoDoBanco)
            {
                case BancosSuportados.Firebird:
                case BancosSuportados.FirebirdEmbedded:
                    // Owner is used as the database path; ';Port=n' is appended only when a port
                    // is set, e.g. Porta 3050 gives '...SQLDialect=3;Port=3050'.
                    return string.Format("Server={0};Database={1};User={2};Password={3};SQLDialect=3{4}",
                                         ConfigBancoDados.EnderecoDoServidor, ConfigBancoDados.Owner, ConfigBancoDados.Usuario, ConfigBancoDados.Senha,
                                         !ConfigBancoDados.Porta.HasValue ? string.Empty : ";Port=" + ConfigBancoDados.Porta.Value);

                case BancosSuportados.FirebirdDialect1:
                    // Same as the case above but with SQLDialect=1.
                    return string.Format("Server={0};Database={1};User={2};Password={3};SQLDialect=1{4}",
                                         ConfigBancoDados.EnderecoDoServidor, ConfigBancoDados.Owner, ConfigBancoDados.Usuario, ConfigBancoDados.Senha,
                                         !ConfigBancoDados.Porta.HasValue ? string.Empty : ";Port=" + ConfigBancoDados.Porta.Value);

                case BancosSuportados.MySql:
                    return string.Format("Database={0};Data Source={1};User Id={2};Password={3}{4}",
                                         ConfigBancoDados.Owner, ConfigBancoDados.EnderecoDoServidor, ConfigBancoDados.Usuario, ConfigBancoDados.Senha,
                                         !ConfigBancoDados.Porta.HasValue ? string.Empty : ";Port=" + ConfigBancoDados.Porta.Value);

                case BancosSuportados.SQLServer2008:
                case BancosSuportados.SQLServer2005:
                case BancosSuportados.SQLServer2000:
                    // Server and instance are joined by a backslash and the port follows a comma,
                    // e.g. 'srv', 'SQLEXPRESS' and 1433 give 'Data Source=srv\SQLEXPRESS,1433'; an
                    // empty Servico still leaves the backslash.
                    return string.Format("Data Source={0}\\{1}{2};Database={3};UID={4};pwd={5}",
                        ConfigBancoDados.EnderecoDoServidor, ConfigBancoDados.Servico,
                        !ConfigBancoDados.Porta.HasValue ? string.Empty : "," + ConfigBancoDados.Porta,
                        ConfigBancoDados.Owner, ConfigBancoDados.Usuario, ConfigBancoDados.Senha);

                case BancosSuportados.Oracle10g:
                case BancosSuportados.Oracle9i:
                case BancosSuportados.Oracle8i:
                    // Builds an inline descriptor with Servico as SERVICE_NAME and does not use
                    // Owner; a port is always written, 1521 when Porta is null, and pool and
                    // timeout values are fixed here.
                    return string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME={2})));" +
                                          "User Id={3};Password={4};Min Pool Size=2; Connection Lifetime=120; Connection Timeout=60;",
                                          ConfigBancoDados.EnderecoDoServidor, !ConfigBancoDados.Porta.HasValue ? ConfigBancoDados.PORTA_PADRAO_ORACLE : ConfigBancoDados.Porta.Value, ConfigBancoDados.Servico,
                                          ConfigBancoDados.Usuario, ConfigBancoDados.Senha);

                case BancosSuportados.PostGree:
                case BancosSuportados.PostgreSql9SSL:
                    // The port becomes its own ';Port=n' segment directly after the server
                    // address.
                    return string.Format("Server={0}{1};Database={2};User ID={3};Password={4};",
                                         ConfigBancoDados.EnderecoDoServidor,
                                         !ConfigBancoDados.Porta.HasValue ? string.Empty : ";Port=" + ConfigBancoDados.Porta,
                                         ConfigBancoDados.Owner, ConfigBancoDados.Usuario, ConfigBancoDados.Senha);

                case BancosSuportados.Informix:
                    // Servico fills Server and Porta fills Service, so with no port the segment
                    // reads 'Service=;'.
                    return string.Format(@"Database={0};Host={1};Server={2};Service={3};Protocol=onsoctcp;UID={4};Password={5};Pooling=false",
                                         ConfigBancoDados.Owner,
                                         ConfigBancoDados.EnderecoDoServidor,
                                         ConfigBancoDados.Servico,
                                         ConfigBancoDados.Porta, ConfigBancoDados.Usuario, ConfigBancoDados.Senha);

                case BancosSuportados.Sybase:
                    // The port is joined to the host with a colon, e.g. 'srv' and 2638 give
                    // 'host=srv:2638'.
                    return string.Format(@"UID={0};PWD={1};DBN={2};host={3}{4}",
                                         ConfigBancoDados.Usuario, ConfigBancoDados.Senha, ConfigBancoDados.Owner, ConfigBancoDados.EnderecoDoServidor, ConfigBancoDados.Porta.HasValue ? ":" + ConfigBancoDados.Porta : String.Empty);

                default:
                    return String.Empty;
            }
        }

        #region IEnumerable<string> Members

        /// <summary>
        /// Yields only the property names held in this instance's own dictionary, not their values.
        /// </summary>
        public IEnumerator<string> GetEnumerator()
        {
            return propriedades.Keys.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Forwards to the generic enumerator, so both interfaces see the same names.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}

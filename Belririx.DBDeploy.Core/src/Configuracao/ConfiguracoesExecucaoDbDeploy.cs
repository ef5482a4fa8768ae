/*
 * Holds the connection string and database kind handed to ExecutorScripts.Executar, which accepts
 * only MySql. Both are fixed at construction.
 */
using Belririx.Config.Dominio;

namespace Belririx.DBDeploy.Core.Configuracao
{
    public class ConfiguracoesExecucaoDbDeploy
    {
        public ConfiguracoesExecucaoDbDeploy(string connectionString, BancosSuportados tipoBanco)
        {
            ConnectionString = connectionString;
            TipoBanco = tipoBanco;
        }

        public string ConnectionString { get; private set; }

        public BancosSuportados TipoBanco { get; private set; }
    }
}

/*
 * Updates the point-of-sale database by running the deploy scripts against the connection built
 * from the stored configuration. An optional prefix is put in front of the instance name first. If
 * no configuration is stored, it writes a debug log and returns without touching the database. Any
 * failure is logged as fatal and rethrown.
 */
using System;
using System.IO;
using System.Reflection;
using Belririx.DBDeploy.Core;
using Belririx.DBDeploy.Core.Configuracao;
using log4net;
using Varejo.BancoDados.Setup;

namespace PontoDeVenda.Setup.Banco
{
    public static class ExecutorDbDeployPontoDeVenda
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void Executar(string prefixo = "")
        {

            try
            {
                var configuracaoBanco = ArmazenadorConfiguracaoBanco.Carregar();
                if (configuracaoBanco == null)
                {
                    Logger.Debug("NHibernate não inicializado porque não foi encontrando um arquivo de configuração.");
                    return;
                }

                // The prefix is prepended, so prefix "T" on instance "PDV" gives "TPDV". Only the
                // loaded object changes; nothing here saves it back.
                configuracaoBanco.NomeInstancia = prefixo + configuracaoBanco.NomeInstancia;

                var informacoesAcesso = ConfiguracoesBancoDados.ObterInformacoesAcessoAoBanco(configuracaoBanco);
                var connectionString = informacoesAcesso.ConnectionString;
                var executorScripts = new ExecutorScripts();
                var configuracoesNoExecucaoDbDeploy = new ConfiguracoesExecucaoDbDeploy(connectionString, informacoesAcesso.ConfigBancoDados.TipoDoBanco);
                // Script output goes to an in-memory writer that is disposed unread, so it is
                // neither logged nor returned.
                using (var textWriter = new StringWriter())
                {
                    executorScripts.Executar(configuracoesNoExecucaoDbDeploy, textWriter);
                }

            }
            catch (Exception e)
            {
                Logger.Fatal("Erro ao atualizar a base de dados do PDV", e);
                // Rethrowing stops callers such as InicializadorConfiguracaoBanco from starting
                // NHibernate after a failed update.
                throw;
            }

        }
    }
}

/*
 * Starts the PDV executable through ProcessoWindows and blocks until a server accepts TCP
 * connections on local port 3579, the same port that Chrome's page is loaded from.
 */
using System.Reflection;
using System.Threading;
using log4net;
using PontoDeVenda.Launcher.Rede;

namespace PontoDeVenda.Launcher.Processos
{
    public class ProcessoPontoDeVenda : IProcessoWindows
    {
        private ProcessoWindows pdv;
        private PortaTcp porta;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ProcessoPontoDeVenda(string caminhoExecutavel)
        {
            pdv = new ProcessoWindows(caminhoExecutavel);
            porta = new PortaTcp(3579);
        }

        public void Iniciar()
        {
            pdv.Iniciar();
            logger.Debug("Verificando se o Nancy está respondendo.");
			// Polls every 500 ms with no retry limit; because the caller waits here, Chrome is
			// only launched after this loop ends.
			while(!porta.EstahEmUso())
			{
				logger.Warn("Nancy não está respondendo. Aguardando 500ms para tentar novamente.");
				Thread.Sleep(500);
			}
            logger.Debug("Conexão com o Nancy efetuada com sucesso.");
        }

        public void Encerrar()
        {
            this.pdv.Encerrar();
        }
    }
}

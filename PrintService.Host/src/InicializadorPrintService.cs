/*
 * Owns the Nancy self-host. Iniciar creates and starts it with BootstrapperPrintService. Parar
 * stops it and then cancels and waits on the print service's tasks. Iniciar must run before Parar,
 * because host is only set in Iniciar.
 */
using System;
using System.Reflection;
using log4net;
using Nancy.Hosting.Self;
using ServicoImpressao = PrintService.Impressao.Impressao.PrintService;

namespace PrintService.Host
{
    /// <summary>
    /// Serves the print service's routes on the given address; stopping ends the print queue's task.
    /// </summary>
    public class InicializadorPrintService
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private NancyHost host;

        public void Iniciar(string uri)
        {
            host = new NancyHost(new BootstrapperPrintService(), new Uri(uri));
            host.Start();
            logger.InfoFormat("Print Service atendendo em {0}", uri);
        }

        public void Parar()
        {
            // The host stops first, so no new requests come in. Then the tasks of the shared
            // UniqueInstance are cancelled and awaited.
            host.Stop();
            var printService = ServicoImpressao.UniqueInstance;
            printService.CancelarExecucaoDasTarefas();
            printService.AguardarFinalizacaoTarefasEmExecucao();
            logger.Info("Print Service parado");
        }
    }
}

/*
 * Entry point. It configures log4net, logs any unhandled exception and runs
 * InicializadorPrintService as a Topshelf service named PrintService, started on the address in
 * the UriPrintService app setting.
 */
using System;
using System.Configuration;
using System.Reflection;
using log4net;
using Topshelf;

namespace PrintService.Host
{
    class Program
    {
        public const string NomeServico = "PrintService";

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static void Main(string[] args)
        {
            // Logging is configured first so that the handler below and the service can both log.
            log4net.Config.XmlConfigurator.Configure();

            AppDomain.CurrentDomain.UnhandledException += (sender, e) => logger.ErrorFormat("ErroNaoTratado: {0}", e.ExceptionObject);

            HostFactory.Run(x =>
            {
                x.Service<InicializadorPrintService>(sc =>
                {
                    sc.ConstructUsing(name => new InicializadorPrintService());
                    sc.WhenStarted((servico, hostControl) =>
                    {
                        // A missing setting gives null, which new Uri in Iniciar rejects with an
                        // exception.
                        servico.Iniciar(ConfigurationManager.AppSettings["UriPrintService"]);
                        return true;
                    });
                    sc.WhenStopped((servico, hostControl) =>
                    {
                        servico.Parar();
                        return true;
                    });
                });

                x.SetServiceName(NomeServico);
            });
        }
    }
}

/*
 * Hosts the executor as a Windows service through Topshelf, configuring log4net first and logging
 * any unhandled exception in the process. The service's name, display name, description and the
 * service it depends on all come from AppSettings. Start launches InicializadorServicoNancy on a
 * background task and reports success at once, and stop calls Parar synchronously. Topshelf also
 * restarts the service one minute after a failure and sets it to start automatically.
 */
using System;
using Topshelf;
using System.Threading.Tasks;
using System.Configuration;
using PontoDeVenda.Executor.Sistema;
using PontoDeVenda.Executor.Raygun;
using System.Reflection;
using log4net;
using Mindscape.Raygun4Net;
using Topshelf.Runtime;

namespace PontoDeVenda.Executor
{
    class Program
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static void Main(string[] args)
        {
            // Logging is configured before anything else, so later startup failures can be logged.
            log4net.Config.XmlConfigurator.Configure();

            var domain = AppDomain.CurrentDomain;
            domain.UnhandledException += new UnhandledExceptionEventHandler(ErroNaoTratado);

            var host = HostFactory.New(x =>
            {
                x.Service<InicializadorServicoNancy>(sc =>
                {
                    sc.ConstructUsing(name => new InicializadorServicoNancy());

                    sc.WhenStarted((servico, hostControl) =>
                    {
                        // Asks the service controller for 60 more seconds before it treats startup
                        // as hung.
                        hostControl.RequestAdditionalTime(TimeSpan.FromSeconds(60));

                        // Iniciar runs on a separate task, so returning true here reports the
                        // service as started before Iniciar has finished.
                        Task.Factory.StartNew(() => servico.Iniciar());
                        return true;
                    });

                    sc.WhenStopped((servico, hostControl) =>
                    {
                        servico.Parar();
                        return true;
                    });
                });


                x.RunAsLocalSystem();

                // Windows will start the service named by NomeServicoMySQL before this one and
                // will not run this one without it.
                x.DependsOn(ConfigurationManager.AppSettings["NomeServicoMySQL"]);

                x.SetDescription(ConfigurationManager.AppSettings["ServiceDescription"]);
                x.SetDisplayName(ConfigurationManager.AppSettings["ServiceDisplayName"]);
                x.SetServiceName(ConfigurationManager.AppSettings["ServiceName"]);

                x.EnableServiceRecovery(rc =>
                {
                    rc.RestartService(delayInMinutes: 1);
                });

                x.SetStartTimeout(TimeSpan.FromMinutes(1));
                x.StartAutomatically();
            });

            host.Run();
        }

        static void ErroNaoTratado(object sender, UnhandledExceptionEventArgs args)
        {
            logger.ErrorFormat("Exception e = (Exception)args.ExceptionObject;");
            Exception e = (Exception)args.ExceptionObject;
            logger.ErrorFormat("ErroNaoTratado: {0}", e);
        }
    }
}

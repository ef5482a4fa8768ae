/*
 * Holds two collections of services and starts each one by creating a GerenciadorServicoGenerico,
 * whose constructor sets up the repeating schedule. The first collection groups services by a
 * value of T. The second maps system-wide services to an interval in seconds. Executar() starts
 * every grouped service at the default interval, then every system service at its own interval.
 * Executar(T) starts only the services of the first group whose value equals the given entity.
 * ErroNaoTratado is shaped as an unhandled-exception handler and logs whatever reaches it.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net.Config;

namespace Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder
{
    public class ExecutorServico<T> : IExecutorServico<T>
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ExecutorServico()
        {
            // Loads the log4net configuration from the application config before the first
            // message, so that message goes through the configured appenders.
            XmlConfigurator.Configure();
            Logger.Info("Iniciando Serviço.");

            ServicosEspecificos = new List<ServicoEspecifico<T>>();
            ServicosSistema = new Dictionary<IServicoGenerico, int>();
        }

            public void Executar()
            {
                if (ServicosEspecificos != null)
                {
                    // SelectMany flattens every group into one sequence, and each grouped service
                    // uses the default 15-second interval.
                    foreach (var servico in ServicosEspecificos.SelectMany(servicoEspecifico => servicoEspecifico.Servicos))
                        IniciarServico(servico);

                    Logger.Info("Serviços específicos iniciados.");

                }

                if (ServicosSistema != null)
                {
                    // Each value is passed as the interval in seconds; a value of 0 or less makes
                    // the manager create no timer, so that service never runs.
                    foreach (var servico in ServicosSistema)
                        IniciarServico(servico.Key, servico.Value);

                    Logger.Info("Serviços do sistema iniciados.");
                    
                }

                Logger.Info("Serviço iniciado.");
            }
             
            public void Executar(T entidade)
            {
                // Static Equals compares Especifico with the entity, null-safely. When several
                // groups match, only the first one is started; when none match, nothing runs.
                var servicosEspecificos = ServicosEspecificos.Where(s => Equals(s.Especifico, entidade)).ToArray();
                if (servicosEspecificos.Length > 0 )
                    foreach (var servico in servicosEspecificos[0].Servicos)
                        IniciarServico(servico);
            }

        private void IniciarServico(IServicoGenerico servico, int tempoSegundos = 15)
        {
            // The manager is not kept, because all of its work is set up inside its constructor.
            new GerenciadorServicoGenerico(servico,tempoSegundos);
        }

        public void ErroNaoTratado(object sender, UnhandledExceptionEventArgs args)
        {
            // The cast requires ExceptionObject to be an Exception; any other object makes the
            // cast itself throw.
            var e = (Exception) args.ExceptionObject;
            
            Console.WriteLine("ErroNaoTratado caught : " + e);
            Logger.ErrorFormat("ErroNaoTratado: {0}", e);
        }

        /// <summary>
        /// Key is the service to run; value is its interval in seconds between runs.
        /// </summary>
        public Dictionary<IServicoGenerico, int> ServicosSistema { get; private set; }

        public IList<ServicoEspecifico<T>> ServicosEspecificos { get; private set; }

        public bool LicencaValida { get; set; }

    }
}

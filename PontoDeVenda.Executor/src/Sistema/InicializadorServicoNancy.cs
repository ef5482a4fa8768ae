/*
 * Starts the application in a fixed order: the self-hosted Nancy host at the configured URI, then
 * the database update and NHibernate initialization, then the remaining services, with a log entry
 * at each step. Iniciar logs any exception as fatal and swallows it, so the steps after a failure
 * are skipped and the caller sees no exception. The static BancoFoiInicializadoComSucesso flag is
 * set only once NHibernate is initialized. Dispose releases the host.
 */
using System;
using System.Configuration;
using CommonServiceLocator;
using Nancy.Hosting.Self;
using PontoDeVenda.Dominio.Marketing;
using PontoDeVenda.Setup.Banco;
using Varejo.BancoDados.Setup;
using log4net;
using System.Reflection;

namespace PontoDeVenda.Executor.Sistema
{
    public class InicializadorServicoNancy : IDisposable
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Assigned in IniciarNancy; Dispose calls it directly, so it relies on Iniciar having
        /// reached that step.
        /// </summary>
        private NancyHost host;
        public string Uri
        {
            // Read from appSettings on every access; a missing key gives null, which makes the Uri
            // constructor throw inside Iniciar.
            get { return ConfigurationManager.AppSettings["UriNancy"]; }
        }

        /// <summary>
        /// Static, so it is shared by every instance, and this class only ever sets it to true.
        /// </summary>
        public static bool BancoFoiInicializadoComSucesso
        {
            get; 
            set; 
        }

        public void Iniciar()
        {
            try
            {
                logger.Info("IniciarNancy();");
                IniciarNancy();
                logger.Info("IniciarBancoDados();");
                IniciarBancoDados();
                logger.Info("Banco de dados Iniciado");
                InicializarServicos();
                logger.Info("Serviços inicializados");
                ServicoInicializadoComSucesso();
            }
            catch (Exception ex)
            {
                logger.Fatal("Não foi possível iniciar a aplicação", ex);
            }
        }

        private void IniciarNancy()
        {
            // CreateAutomatically lets Nancy create the URL reservation it needs in order to
            // listen on the address.
            var configuration = new HostConfiguration { UrlReservations = new UrlReservations { CreateAutomatically = true } };
            var url = new Uri(this.Uri);
            host = new NancyHost(configuration, new[] { url });
            host.Start();
            logger.Info("Nancy inicializado.");
        }

        private void IniciarBancoDados()
        {
            logger.Info("Atualizando o banco de dados.");
            // The database update runs before the NHibernate configuration is checked.
            ExecutorDbDeployPontoDeVenda.Executar("");

            if (InicializadorNHibernate.EstaConfigurado())
            {
                logger.Info("Inicializando o banco de dados.");
                InicializadorNHibernate.Inicializar(new AssembliesMapeamentoPontoDeVenda());
                BancoFoiInicializadoComSucesso = true;
            }
            else
            {
                logger.Fatal("O arquivo de configuração do banco de dados não foi encontrado");
                // Iniciar catches this exception and logs it as fatal a second time.
                throw new Exception("O arquivo de configuração do banco de dados não foi encontrado");
            }

            logger.Info("Banco de dados inicializado com sucesso.");
        }

        private static void InicializarServicos()
        {
            new InicializadorServicos().Iniciar();
        }

        /// <summary>
        /// Any failure of the marketing notice is ignored, so the success message is still printed.
        /// The console colour is saved first and restored after the green line.
        /// </summary>
        private static void ServicoInicializadoComSucesso()
        {
            try
            {
                var servico = ServiceLocator.Current.GetInstance<IServicoMarketing>();
                servico.PdvIniciado();
            }
            catch { }

            var cor = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("Serviço inicializado com sucesso.");
            Console.ForegroundColor = cor;
        }

        /// <summary>
        /// Only logs; the host keeps running until Dispose.
        /// </summary>
        public void Parar()
        {
            logger.Info("Serviço parado.");
        }

        public void Dispose()
        {
            logger.Info(" Dispose() Inicializador servico nancy");
            host.Dispose();
        }
    }
}

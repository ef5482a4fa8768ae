/*
 * Inspects and controls one Windows service. Starting, stopping and status go through a
 * ServiceController. Start mode and executable path come from a WMI Win32_Service query, which
 * ExecutarBusca runs lazily and caches in managementBaseObject. The parameterless constructor
 * finds the name of the service hosting the current process but creates no ServiceController. The
 * members that use the controller therefore need one of the other constructors.
 */
namespace Belririx.Core.Windows
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.ServiceProcess;
    using System.Management;
    using System.Linq;

    public class BuscadorInformacoesServico : IBuscadorInformacoesServico
    {
        private readonly string nomeServico;

        /// <summary>
        /// Holds the first Win32_Service result for nomeServico. Once set it is never refreshed, so
        /// StartMode and PathName reflect the first lookup.
        /// </summary>
        private ManagementBaseObject managementBaseObject;

        private readonly ServiceController serviceController;

        public string NomeServico
        {
            get
            {
                return this.nomeServico;
            }
        }

        public BuscadorInformacoesServico(string nomeServico)
        {
            this.nomeServico = nomeServico;
            this.serviceController = new ServiceController(nomeServico);
        }

        public BuscadorInformacoesServico(ServiceController serviceController)
        {
            this.serviceController = serviceController;
            this.nomeServico = serviceController.ServiceName;
        }

        /// <summary>
        /// Throws when the current process is not hosting a service, because BuscarNomeServico
        /// finds no match.
        /// </summary>
        public BuscadorInformacoesServico()
        {
            this.nomeServico = BuscarNomeServico();
        }

        public string CaminhoExecucao
        {
            get
            {
                var caminhoExecutavel = CaminhoCompletoExecutavel;
                return caminhoExecutavel != null ? (Path.GetDirectoryName(caminhoExecutavel)) : null;
            }
        }

        public string NomeExecutavel
        {
            get
            {
                var caminhoExecutavel = CaminhoCompletoExecutavel;
                return caminhoExecutavel != null ? (Path.GetFileNameWithoutExtension(caminhoExecutavel)) : null;
            }
        }

        /// <summary>
        /// Any exception while reading Status counts as not running; EstaParado follows the same
        /// rule.
        /// </summary>
        public bool EstaRodando
        {
            get
            {
                try
                {
                    return serviceController.Status == ServiceControllerStatus.Running;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public bool EstaParado
        {
            get
            {
                try
                {
                    return serviceController.Status == ServiceControllerStatus.Stopped;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Installed means the controller's name reads as non-empty. Any exception while reading it
        /// counts as not installed.
        /// </summary>
        public bool EstaInstalado
        {
            get
            {
                try
                {
                    return !String.IsNullOrEmpty(serviceController.ServiceName);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public void AtivarServico()
        {
            AtivarServico(serviceController.ServiceName);
        }

        /// <summary>
        /// Renames the shared controller, so later calls on this instance target nome. A running
        /// service is left alone; otherwise the method waits up to 15 seconds for it to start.
        /// Other failures become a plain Exception that keeps only the original message. A failure
        /// while reading Status escapes unwrapped.
        /// </summary>
        public void AtivarServico(string nome)
        {
            serviceController.ServiceName = nome;

            if (serviceController.Status == ServiceControllerStatus.Running)
                return;

            try
            {
                serviceController.Start();

                serviceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 0, 15));
            }
            //Não travar o estado do servico por timeout, pois esta operação é feita em background. Assim o serviço se estabilizara depois
            catch (System.ServiceProcess.TimeoutException)
            { }
            catch (Exception e)
            {
                string erro = string.Format("O serviço {0} não pode ser inicializado! erro: {1}", nome, e.Message);
                throw new Exception(erro);
            }
        }

        public void PararServico()
        {
            PararServico(serviceController.ServiceName);
        }

        /// <summary>
        /// Unlike AtivarServico, the wait for Stopped has no timeout, so a service that never stops
        /// blocks the caller.
        /// </summary>
        public void PararServico(string nome)
        {
            serviceController.ServiceName = nome;

            if (serviceController.Status == ServiceControllerStatus.Stopped)
            {
                return;
            }

            try
            {
                serviceController.Stop();
                serviceController.WaitForStatus(ServiceControllerStatus.Stopped);
            }
            catch (Exception e)
            {
                string erro = string.Format("O serviço {0} não pode ser parado! erro: {1}", nome, e.Message);
                throw new Exception(erro);
            }
        }

        public void ReiniciarServico()
        {
            ReiniciarServico(serviceController.ServiceName);
        }

        /// <summary>
        /// Stops the service, then starts it, and wraps a failure in either step again. A stop
        /// failure therefore reads "O serviço X não pode ser reiniciado! erro: O serviço X não pode
        /// ser parado! erro: ...".
        /// </summary>
        public void ReiniciarServico(string nome)
        {
            serviceController.ServiceName = nome;

            try
            {
                PararServico(nome);

                AtivarServico(nome);
            }
            catch (Exception e)
            {
                string erro = string.Format("O serviço {0} não pode ser reiniciado! erro: {1}", nome, e.Message);
                throw new Exception(erro);
            }
        }

        /// <summary>
        /// True only when WMI reports StartMode as exactly "Disabled". The WMI lookup must have
        /// found the service.
        /// </summary>
        public bool Desabilitado()
        {
            ExecutarBusca();
            return (managementBaseObject["StartMode"].ToString() == "Disabled");
        }

        public string ModoInicializacao
        {
            get
            {
                // Runs ExecutarBusca first, which queries WMI only if nothing is cached yet.
                ExecutarBusca();
                return (managementBaseObject["StartMode"].ToString());
            }
        }

        public StatusServico ObterStatus()
        {
            // Installed and Running gives Rodando. Installed in any other state, including pending
            // ones, gives Parado. Anything else gives Inexistente.
            return EstaInstalado ? EstaRodando ? StatusServico.Rodando : StatusServico.Parado : StatusServico.Inexistente;
        }

        /// <summary>
        ///     Obtém o caminho completo do arquivo executavel, normalmente "Program.exe".
        /// </summary>
        private string CaminhoCompletoExecutavel
        {
            get
            {
                ExecutarBusca();
                if (managementBaseObject != null)
                {
                    var caminho = managementBaseObject["PathName"].ToString();
                    // PathName may be quoted. "\"C:\Svc\App.exe\" -x" splits into an empty part,
                    // the path and " -x", so index 1 holds the path. Unquoted text has one part
                    // and is returned whole, arguments included.
                    var dadosCaminho = caminho.Split('"');
                    
                    var caminhoSemApspas = dadosCaminho.Length > 1 ? dadosCaminho[1] : dadosCaminho[0];

                    //será considerado que o caminho pode começar com "
                    if (caminhoSemApspas.StartsWith("\"") && caminhoSemApspas.EndsWith("\""))
                        caminhoSemApspas = caminhoSemApspas.Substring(1,caminhoSemApspas.Length - 2);
                    
                    return caminhoSemApspas;
                }
                // No WMI match means null, which CaminhoExecucao and NomeExecutavel pass on.
                return null;
            }
        }

        /// <summary>
        /// When several services share this process, only the first one WMI returns is used.
        /// </summary>
        private static string BuscarNomeServico()
        {
            var processId = Process.GetCurrentProcess().Id;

            var queryString = "SELECT * FROM Win32_Service where ProcessId = " + processId;

            var searcher = new ManagementObjectSearcher(queryString);

            foreach (ManagementObject item in searcher.Get())
            {
                return item["Name"].ToString();
            }

            throw new Exception("Não pode encontrar o nome do serviço");
        }

        private void ExecutarBusca()
        {
            if (managementBaseObject == null)
            {
                // Backslashes and double quotes are escaped for the quoted WQL string literal. If
                // nothing matches, the cache stays null and the next call queries again.
                var nomeEscapado = this.nomeServico == null ? null : this.nomeServico.Replace("\\", "\\\\").Replace("\"", "\\\"");
                using (ManagementObjectSearcher query = new ManagementObjectSearcher(string.Format("SELECT * from Win32_Service where Name =\"{0}\"", nomeEscapado)))
                {
                    ManagementObjectCollection searchResults = query.Get();

                    foreach (ManagementBaseObject serviceObject in searchResults)
                    {
                        this.managementBaseObject = serviceObject;
                        break;
                    }
                }
            }
        }

    }
}

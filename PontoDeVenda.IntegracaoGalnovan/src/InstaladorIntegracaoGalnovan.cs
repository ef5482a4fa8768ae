/*
 * Registers the integration's six interfaces with their implementations in the IoC container,
 * passing the same true flag for each. This lets the executor, both services, the data reader, the
 * repository and the HTTP communicator be resolved through their interfaces.
 */
using PontoDeVenda.IntegracaoGalnovan.Envio;
using PontoDeVenda.IntegracaoGalnovan.Executor;
using PontoDeVenda.IntegracaoGalnovan.Repositorios;
using PontoDeVenda.IntegracaoGalnovan.Servicos;
using Varejo.Core.IoC;

namespace PontoDeVenda.IntegracaoGalnovan
{
    public class InstaladorIntegracaoGalnovan : IInstaladorIoC
    {
        public void Instalar(IContainerIoC container)
        {
            container.Registrar<IComunicadorHttp, ComunicadorHttp>(true);
            container.Registrar<IRepositorioEntidadeIntegracaoGalnovan, RepositorioEntidadeIntegracaoGalnovan>(true);
            container.Registrar<IServicoEnvioDadosGalnovan, ServicoEnvioDadosGalnovan>(true);
            container.Registrar<IServicoIntegracaoGalnovan, ServicoIntegracaoGalnovan>(true);
            container.Registrar<IObterDadosServico, ObterDadosServico>(true);
            container.Registrar<IExecutorIntegracaoGalnovan, ExecutorIntegracaoGalnovan>(true);
        }
    }
}

/*
 * Exposes three entry points, metric update, full integration and block check, each forwarding one
 * call to the injected integration service without doing any work of its own. The service instance
 * is fixed at construction.
 */
using PontoDeVenda.IntegracaoGalnovan.Servicos;

namespace PontoDeVenda.IntegracaoGalnovan.Executor
{
    public class ExecutorIntegracaoGalnovan : IExecutorIntegracaoGalnovan
    {
        private readonly IServicoIntegracaoGalnovan servicoIntegradorGalnovan;

        public ExecutorIntegracaoGalnovan(IServicoIntegracaoGalnovan servicosIntegracaoFactory)
        {
            this.servicoIntegradorGalnovan = servicosIntegracaoFactory;
        }

        public void AtualizarMetricas()
        {
            this.servicoIntegradorGalnovan.AtualizarMetricas();
        }

        public void Executar()
        {
            this.servicoIntegradorGalnovan.Integrar();
        }

        public void ConsultarBloqueio()
        {
            this.servicoIntegradorGalnovan.ConsultarBloqueio();
        }
    }
}

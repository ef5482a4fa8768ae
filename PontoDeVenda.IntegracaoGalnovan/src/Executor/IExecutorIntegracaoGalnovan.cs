/*
 * Public entry points for a run: the blocking check, the metrics update, and the integration
 * itself.
 */
using PontoDeVenda.IntegracaoGalnovan.Servicos;
using System.Runtime.Remoting.Messaging;

namespace PontoDeVenda.IntegracaoGalnovan.Executor
{
    public interface IExecutorIntegracaoGalnovan
    {
        void ConsultarBloqueio();

        void AtualizarMetricas();

        void Executar();
    }
}

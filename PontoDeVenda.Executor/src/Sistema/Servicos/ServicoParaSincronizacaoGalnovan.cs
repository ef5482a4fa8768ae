/*
 * Runs the Galnovan integration executor as a service step inside one unit of work per run, and
 * skips it when EmpresaSat reports true. Each run first asks the executor to consult the block,
 * then reads the block data through ServicoBloqueios. Metrics are updated and the executor runs
 * only when that data exists and its block date is today or later.
 */
using System;
using System.Reflection;
using log4net;
using Belririx.Repositorios;
using PontoDeVenda.Dominio;
using PontoDeVenda.Executor.Servicos.Bloqueios;
using PontoDeVenda.IntegracaoGalnovan.Executor;
using PontoDeVenda.IntegracaoGalnovan.Servicos;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
    public class ServicoParaSincronizacaoGalnovan : ServicoGenericoComEnvioErros
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IExecutorIntegracaoGalnovan executorIntegracaoGalnovan;
        private readonly ServicoBloqueios servicoBloqueios;
        private readonly IServicoIntegracaoGalnovan servicoIntegracaoGalnovan;
        private readonly IUnitOfWorkFactory unitOfWorkFactory;

        public ServicoParaSincronizacaoGalnovan(
            IExecutorIntegracaoGalnovan executorIntegracaoGalnovan,
            ServicoBloqueios servicoBloqueios,
            IServicoIntegracaoGalnovan servicoIntegracaoGalnovan,
            IUnitOfWorkFactory unitOfWorkFactory)
        {
            this.executorIntegracaoGalnovan = executorIntegracaoGalnovan;
            this.servicoBloqueios = servicoBloqueios;
            this.servicoIntegracaoGalnovan = servicoIntegracaoGalnovan;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        protected override void ExecutarServico()
        {
            // One unit of work per run, as the statistics job opens: each run reads the stored data
            // afresh and leaves no session open on the pool thread.
            using (unitOfWorkFactory.Criar())
                Sincronizar();
        }

        private void Sincronizar()
        {
            // Early return: when EmpresaSat is true, neither the block check nor the executor is
            // reached.
            if (servicoIntegracaoGalnovan.EmpresaSat()) return;

            logger.Info($"Rodando serviço para sincronizar dados com o Galnovan.");
            // Called before RetornarDadosBloqueios, which reads the block data tested below.
            executorIntegracaoGalnovan.ConsultarBloqueio();
            var dadosBloqueio = servicoBloqueios.RetornarDadosBloqueios();
            // With no block data, nothing runs on this pass.
            if (dadosBloqueio != null)
            {
                // DateTime.Today is midnight of the current day, so a block date equal to today
                // still runs, and from the next day on metrics and execution are skipped.
                if (DateTime.Today <= dadosBloqueio.DataBloqueio)
                {
                    executorIntegracaoGalnovan.AtualizarMetricas();
                    executorIntegracaoGalnovan.Executar();
                }
            }
        }
    }
}

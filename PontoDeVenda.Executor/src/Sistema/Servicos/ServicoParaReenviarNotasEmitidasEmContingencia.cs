/*
 * Retries issuing fiscal notes for the sales whose ids
 * ObterIdsVendasComReemissaoAutomaticaAgendada returns. For each sale it runs the normal
 * finalization with no IdBandeira, no client-copy value and no return message, then records a
 * re-issue metric tagged "Servico". Each sale runs in its own try block, so a failure is sent
 * through EnviarErro and logged while the loop moves on to the next id.
 */
using log4net;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using PontoDeVenda.Dominio.Vendas.Finalizacao;
using System;
using System.Reflection;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
	public class ServicoParaReenviarNotasEmitidasEmContingencia : ServicoGenericoComEnvioErros
	{
		private readonly IRepositorioVendas repositorioVendases;
		private readonly IFinalizadorVenda finalizadorVendas;

		private readonly IGerenciadorMetricas gerenciadorMetricas;

		private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public ServicoParaReenviarNotasEmitidasEmContingencia(IRepositorioVendas repositorioVendases,
			IFinalizadorVenda finalizadorVendas, IGerenciadorMetricas gerenciadorMetricas)
		{
			this.repositorioVendases = repositorioVendases;
			this.finalizadorVendas = finalizadorVendas;
			this.gerenciadorMetricas = gerenciadorMetricas;
		}

		protected override void ExecutarServico()
		{
			var idsVendasComReemissaoAgendadas = repositorioVendases.ObterIdsVendasComReemissaoAutomaticaAgendada();

			foreach (var idVenda in idsVendasComReemissaoAgendadas)
			{
				try
				{
					var comandoFinalizarVenda = new ComandoFinalizarVenda(idVenda, idBandeira: null,
						valorParaImpressaoNaViaDoCliente: null, mensagemDevolucaoDeItens: null);

					finalizadorVendas.Finalizar(comandoFinalizarVenda);

					// Sent only after Finalizar returns, so failed re-issues are not counted.
					gerenciadorMetricas.EnviarMetricasReemissao("Servico");
				}
				catch (Exception e)
				{
					EnviarErro(e);
					logger.Error($"Erro ao reenviar nota emitida em contingencia para venda {idVenda}", e);
				}
			}
		}
	}
}

/*
 * Processes the queue of scheduled NFC-e emails. Each Executar call creates a unit of work, runs
 * the queue executor inside its transaction, and disposes the unit of work afterwards. Any
 * exception, whether from creating the unit of work or from the queue, is logged and not rethrown,
 * so the caller continues.
 */
using Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder;
using Belririx.Repositorios;
using log4net;
using PontoDeVenda.Dominio.EmissaoNFCe.Email;
using System;
using System.Reflection;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
	public class ServicoParaEnviarEmailsNFCe : IServicoGenerico
	{
		private readonly IExecutorFilaEmailsAgendados executorFilaEmailsAgendados;
		private readonly IUnitOfWorkFactory unitOfWorkFactory;

		private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public ServicoParaEnviarEmailsNFCe(IExecutorFilaEmailsAgendados executorFilaEmailsAgendados, IUnitOfWorkFactory unitOfWorkFactory)
		{
			this.executorFilaEmailsAgendados = executorFilaEmailsAgendados;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public void Executar()
		{
			try
			{
				using (var unitOfWork = unitOfWorkFactory.Criar())
				{
					unitOfWork.ExecutarEmTransacao(() => executorFilaEmailsAgendados.Executar());
				}
			}
			catch (Exception ex)
			{
				logger.Error("Erro ao enviar emails de NFC-e.", ex);
			}
		}
	}
}

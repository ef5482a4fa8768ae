/*
 * Generates at most one backup per calendar day. ExecutarServico opens a unit of work and reads
 * the last backup date from the sync record. When that date is not today, it generates the backup
 * and stamps the current time within a single transaction, so both steps share one commit.
 */
using Belririx.Repositorios;
using PontoDeVenda.Dominio.GravacoesBackups;
using PontoDeVenda.Dominio.Sincronizacao;
using System;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
	public class ServicoParaGerarBackup : ServicoGenericoComEnvioErros
	{
		private readonly IGeradorBackup geradorBackup;
		private readonly IRepositorioSincronizacao repositorioSincronizacao;
		private readonly IUnitOfWorkFactory unitOfWorkFactory;

		public ServicoParaGerarBackup(IGeradorBackup geradorBackup, IRepositorioSincronizacao repositorioSincronizacao,
			IUnitOfWorkFactory unitOfWorkFactory)
		{
			this.geradorBackup = geradorBackup;
			this.repositorioSincronizacao = repositorioSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		protected override void ExecutarServico()
		{
			using (var unitOfWork = unitOfWorkFactory.Criar())
			{
				// The date check runs inside the unit of work but before the transaction starts.
				if (DeveGerarBackup())
				{
					unitOfWork.ExecutarEmTransacao(() =>
					{
						geradorBackup.GerarBackup();
						repositorioSincronizacao.AtualizarDataUltimaGeracaoBackup(DateTime.Now);
					});
				}
			}
		}

		private bool DeveGerarBackup()
		{
			var sincronizacao = repositorioSincronizacao.ObterSincronizacao();

			// Compares dates only, so a backup made at 23:50 yesterday still triggers one today,
			// while one made at 00:05 today does not.
			return (sincronizacao.DataUltimaGeracaoBackup.Date != DateTime.Today);
		}
	}
}

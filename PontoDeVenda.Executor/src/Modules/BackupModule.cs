/*
 * Exposes backup operations under the "backup" path: listing the history, opening the download
 * folder of one entry by id, and generating a new backup. Each route delegates to ServicoBackup
 * and wraps the outcome in a success result.
 */
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.GravacoesBackups;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
	public class BackupModule : VarejoBaseModule
	{
		public BackupModule(ServicoBackup servicoBackup)
			: base("backup")
		{
			Get["/"] = _ =>
			{
				var historico = servicoBackup.ObterHistorico();
				return ResultadoOperacao.ComSucesso(historico);
			};

			Post["/abrirPastaDownload", typeof(RequisicaoComId)] = a =>
			{
				RequisicaoComId requisicao = ((dynamic)a).Model;
				servicoBackup.AbrirPastaDownload(requisicao.Id);
				return ResultadoOperacao.ComSucesso();
			};

			Post["/gerar"] = _ =>
			{
				servicoBackup.Gerar();
				return ResultadoOperacao.ComSucesso();
			};
		}

		public class RequisicaoComId
		{
			public long Id { get; set; }
		}
	}
}

/*
 * Saves the reasons a sale's note was not authorized, reads the latest one for a sale, and
 * rewrites that latest reason in place.
 */
using System;
using Belririx.NHibernate.Repositorios;

namespace PontoDeVenda.Dominio.Vendas.Entidades.Repositorios
{
	internal class RepositorioMotivoNaoAutorizacao : Repositorio, IRepositorioMotivoNaoAutorizacao
	{
		public void Salvar(MotivoNaoAutorizacao motivo)
		{
			SalvarOuAtualizar(motivo);
		}

		/// <summary>
		/// The most recent is the one saved last.
		/// </summary>
		public MotivoNaoAutorizacao ObterUltimoMotivo(Venda venda)
		{
			return BuscarMaisRecente<MotivoNaoAutorizacao>(m => m.Venda.Id == venda.Id);
		}

		/// <summary>
		/// The latest reason is overwritten rather than a new one added. The sale must already have
		/// at least one saved reason.
		/// </summary>
		public void AtualizarUltimoMotivoDaVenda(Venda venda, string novoMotivo, DateTime dataHoraOcorrencia)
		{
			var motivo = ObterUltimoMotivo(venda);
			motivo.Motivo = novoMotivo;
			motivo.DataHoraOcorrencia = dataHoraOcorrencia;
			SalvarOuAtualizar(motivo);
		}
	}
}

/*
 * Stores non-authorization reasons, and reads or rewrites a sale's latest reason together with its
 * occurrence time.
 */
using System;

namespace PontoDeVenda.Dominio.Vendas.Entidades.Repositorios
{
	internal interface IRepositorioMotivoNaoAutorizacao
	{
		void Salvar(MotivoNaoAutorizacao motivo);

		MotivoNaoAutorizacao ObterUltimoMotivo(Venda venda);

		void AtualizarUltimoMotivoDaVenda(Venda venda, string novoMotivo, DateTime dataHoraOcorrencia);
	}
}

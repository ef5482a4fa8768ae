/*
 * Internal counterpart of the sale facade for the sale and item steps. It leaves out payments,
 * which belong to the separate internal payment manager. Abandoning a sale is named DesistirVenda
 * here, and there is no cancel-or-inutilize operation.
 */
using System.Collections.Generic;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Finalizacao;
using Varejo.Core.Comandos;

namespace PontoDeVenda.Dominio.Vendas
{
	internal interface IGerenciadorVendas
	{
		long IniciarVenda();

		long AdicionarItem(long idVenda, ItemResumido itemResumido);

		decimal ObterValorTotalDaVenda(long idVenda);

		void EditarItem(long idItem, decimal novaQuantidade, decimal novoDesconto);

		void ExcluirItem(long idItem);

		void DefinirConsumidor(long idVenda, long idConsumidor);
        
		void FinalizarVenda(ComandoFinalizarVenda comandoFinalizarVenda);

		void DesistirVenda(long idVenda);

		bool ExistemVendasPendentesIntegracaoNFCe();

		ResultadoComando EnviarEmailComInformacoesVenda(long idVenda, IList<string> destinatarios);

		ResultadoComando CancelarVenda(long idVenda, string motivo);
	}
}

/*
 * Entry point for the whole sale flow, addressed by id. It starts a sale, adds, edits and removes
 * items, sets the consumer, and finalizes or abandons the sale. It then emails, cancels, or
 * cancels-or-inutilizes it, and handles payments and the sale discount. Item edits and removals go
 * by the item id alone, while removing a payment needs both the sale id and the payment id.
 */
using System.Collections.Generic;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Pagamentos;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Finalizacao;
using PontoDeVenda.Dominio.Vendas.Pagamentos;
using Varejo.Core.Comandos;

namespace PontoDeVenda.Dominio.Vendas.Fachada
{
    public interface IFachadaVenda
    {
        /// <summary>
        /// Returns the new sale's id, which the other calls then take.
        /// </summary>
        long IniciarVenda();

        long AdicionarItem(long idVenda, ItemResumido itemResumido);

        decimal ObterValorTotalDaVenda(long idVenda);

        void EditarItem(long idItem, decimal novaQuantidade, decimal novoDesconto);

        void ExcluirItem(long idItem);

        void DefinirConsumidor(long idVenda, long idConsumidor);

        void FinalizarVenda(ComandoFinalizarVenda comandoFinalizarVenda);

        void AbandonarVenda(long idVenda);

        bool ExistemVendasPendentesIntegracaoNFCe();

        ResultadoComando EnviarEmailComInformacoesVenda(long idVenda, IList<string> destinatarios);

        ResultadoComando CancelarVenda(long idVenda, string motivo);

        void CancelarOuInutilizarVenda(ComandoCancelarOuInutilizarVenda comando);

        RetornoPagamento RetomarPagamentos(long idVenda);

        RetornoPagamentoAdicionar AdicionarPagamento(long idVenda, PagamentoResumido pagamentoResumido);

        RetornoPagamento ExcluirPagamento(long idVenda, long idPagamento);

        RetornoPagamentoDesconto DescontoPagamento(OperacaoDeDesconto operacaoDeDesconto);

        RetornoPagamentoDesconto RemoverDesconto(OperacaoDeDesconto operacaoDeDesconto);
    }
}

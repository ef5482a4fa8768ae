/*
 * Single entry point for sale operations. It keeps no state and adds no logic, and each call goes
 * to one of three managers. The sale's lifecycle goes to the sale manager, payments and discounts
 * go to the payment manager, and cancel-or-unusable goes to the unused-note manager. That last
 * manager is reached through a delegate, which is called only when that operation runs.
 */
using System;
using System.Collections.Generic;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Pagamentos;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Finalizacao;
using PontoDeVenda.Dominio.Vendas.Pagamentos;
using Varejo.Core.Comandos;

namespace PontoDeVenda.Dominio.Vendas.Fachada
{
    /// <summary>
    /// Passes each sale operation to the sale, payment or unused-note manager.
    /// </summary>
    internal class FachadaVenda : IFachadaVenda
    {
        private readonly IGerenciadorVendas gerenciadorVendas;
        private readonly IGerenciadorPagamentosVenda gerenciadorPagamentosVenda;
        /// <summary>
        /// A delegate rather than an instance, so the unused-note manager is resolved at each
        /// CancelarOuInutilizarVenda call and not when the facade is built.
        /// </summary>
        private readonly Func<IGerenciadorNotaNaoUtilizada> gerenciadorNotaNaoUtilizada;

        public FachadaVenda(IGerenciadorVendas gerenciadorVendas, IGerenciadorPagamentosVenda gerenciadorPagamentosVenda,
            Func<IGerenciadorNotaNaoUtilizada> gerenciadorNotaNaoUtilizada)
        {
            this.gerenciadorVendas = gerenciadorVendas;
            this.gerenciadorPagamentosVenda = gerenciadorPagamentosVenda;
            this.gerenciadorNotaNaoUtilizada = gerenciadorNotaNaoUtilizada;
        }

        public long IniciarVenda() => gerenciadorVendas.IniciarVenda();

        public long AdicionarItem(long idVenda, ItemResumido itemResumido) => gerenciadorVendas.AdicionarItem(idVenda, itemResumido);

        public decimal ObterValorTotalDaVenda(long idVenda) => gerenciadorVendas.ObterValorTotalDaVenda(idVenda);

        public void EditarItem(long idItem, decimal novaQuantidade, decimal novoDesconto) => gerenciadorVendas.EditarItem(idItem, novaQuantidade, novoDesconto);

        public void ExcluirItem(long idItem) => gerenciadorVendas.ExcluirItem(idItem);

        public void DefinirConsumidor(long idVenda, long idConsumidor) => gerenciadorVendas.DefinirConsumidor(idVenda, idConsumidor);

        /// <summary>
        /// The sale manager hands this on in turn to the finalizer it resolves at call time.
        /// </summary>
        public void FinalizarVenda(ComandoFinalizarVenda comandoFinalizarVenda) => gerenciadorVendas.FinalizarVenda(comandoFinalizarVenda);

        /// <summary>
        /// Goes to DesistirVenda, which refuses any sale whose note is no longer NaoEmitida.
        /// </summary>
        public void AbandonarVenda(long idVenda) => gerenciadorVendas.DesistirVenda(idVenda);

        public bool ExistemVendasPendentesIntegracaoNFCe() => gerenciadorVendas.ExistemVendasPendentesIntegracaoNFCe();

        public ResultadoComando EnviarEmailComInformacoesVenda(long idVenda, IList<string> destinatarios) =>
            gerenciadorVendas.EnviarEmailComInformacoesVenda(idVenda, destinatarios);

        /// <summary>
        /// Returns the result the cancellation manager set on the command it was given.
        /// </summary>
        public ResultadoComando CancelarVenda(long idVenda, string motivo) => gerenciadorVendas.CancelarVenda(idVenda, motivo);

        /// <summary>
        /// The delegate is invoked here, at each call.
        /// </summary>
        public void CancelarOuInutilizarVenda(ComandoCancelarOuInutilizarVenda comando) => gerenciadorNotaNaoUtilizada().CancelarOuInutilizar(comando);

        /// <summary>
        /// Payment operations return the payment manager's result objects unchanged.
        /// </summary>
        public RetornoPagamento RetomarPagamentos(long idVenda) => gerenciadorPagamentosVenda.RetomarPagamento(idVenda);

        public RetornoPagamentoAdicionar AdicionarPagamento(long idVenda, PagamentoResumido pagamentoResumido) =>
            gerenciadorPagamentosVenda.AdicionarPagamento(idVenda, pagamentoResumido);

        public RetornoPagamento ExcluirPagamento(long idVenda, long idPagamento) => gerenciadorPagamentosVenda.ExcluirPagamento(idVenda, idPagamento);

        public RetornoPagamentoDesconto DescontoPagamento(OperacaoDeDesconto operacaoDeDesconto) =>
            gerenciadorPagamentosVenda.DescontoPagamento(operacaoDeDesconto);

        public RetornoPagamentoDesconto RemoverDesconto(OperacaoDeDesconto operacaoDeDesconto) =>
            gerenciadorPagamentosVenda.RemoverDesconto(operacaoDeDesconto);
    }
}

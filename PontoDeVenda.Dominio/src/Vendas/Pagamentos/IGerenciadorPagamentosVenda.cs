/*
 * Internal payment step of a sale: resume it, add or remove a payment, and apply or remove the
 * discount. Each operation returns a payment result type.
 */
using PontoDeVenda.Dominio.Pagamentos;

namespace PontoDeVenda.Dominio.Vendas.Pagamentos
{
    internal interface IGerenciadorPagamentosVenda
    {
        RetornoPagamento RetomarPagamento(long idVenda);

        RetornoPagamentoAdicionar AdicionarPagamento(long idVenda, PagamentoResumido pagamentoResumido);

        RetornoPagamento ExcluirPagamento(long idVenda, long idPagamento);

        RetornoPagamentoDesconto DescontoPagamento(OperacaoDeDesconto operacaoDeDesconto);

	      RetornoPagamentoDesconto RemoverDesconto(OperacaoDeDesconto operacaoDeDesconto);
    }
}

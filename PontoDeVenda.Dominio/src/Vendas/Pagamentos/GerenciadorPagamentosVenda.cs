/*
 * Applies payment and discount changes to a stored sale. Every changing method follows the same
 * steps: load the sale by id, refuse to go on if it can no longer be changed, change it through
 * its own methods, then save it. Payments are stored on their own through the repository and also
 * kept on the sale, so both stores are updated on each change. Every answer is built from the sale
 * after the change and gives what is still due, the change and the discount. CalculadoraDesconto
 * works out the discount amount from the sale total and either a percentage or an amount.
 */
using PontoDeVenda.Dominio.Pagamentos;
using PontoDeVenda.Dominio.Pagamentos.Enums;
using PontoDeVenda.Dominio.Vendas.Calculadores;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Dominio.Vendas.Pagamentos
{
    /// <summary>
    /// Payments and the discount of a sale. What is due is the total less the discount; only cash
    /// may go beyond what is still due, the excess being the change.
    /// </summary>
    internal class GerenciadorPagamentosVenda : IGerenciadorPagamentosVenda
    {
        private readonly IRepositorioVendas repositorioVendas;
        private readonly CalculadoraDesconto calculadoraDesconto;

        public GerenciadorPagamentosVenda(IRepositorioVendas repositorioVendas, CalculadoraDesconto calculadoraDesconto)
        {
            this.repositorioVendas = repositorioVendas;
            this.calculadoraDesconto = calculadoraDesconto;
        }

        /// <summary>
        /// This method only reads. It neither checks that the sale can be changed nor saves it, so
        /// a finished sale still returns its figures.
        /// </summary>
        public RetornoPagamento RetomarPagamento(long idVenda)
        {
            return CriarRetorno(repositorioVendas.Obter(idVenda), new RetornoPagamento());
        }

        public RetornoPagamentoAdicionar AdicionarPagamento(long idVenda, PagamentoResumido pagamentoResumido)
        {
            var venda = repositorioVendas.Obter(idVenda);
            VerificarSeVendaPodeSerAlterada(venda);

            var valorRestante = venda.CalcularValorRestante();
            // This test runs before the payment-type test, so once nothing is due even cash is
            // refused.
            if (valorRestante <= 0)
                throw new ErroVarejoException(ErrosVarejo.Vendas.Pagamentos.AdicionarPagamentoParaVendaSemValorRestante());

            // With 30 still due, a card payment of 50 is refused here. A cash payment of 50 passes
            // and is added as one payment, and any type up to 30 passes.
            if (pagamentoResumido.TipoPagamento != TipoPagamento.Dinheiro && pagamentoResumido.Valor > valorRestante)
                throw new ErroVarejoException(ErrosVarejo.Vendas.Pagamentos.PagamentoEmCartaoOuChequeExcedeValorTotalDaVenda());

            // The payment is attached to the sale and stored under the sale id, and only then is
            // the sale saved. Its Id is read after both saves.
            var pagamento = new Pagamento(venda, pagamentoResumido.TipoPagamento, pagamentoResumido.Valor, pagamentoResumido.Descricao);
            venda.AdicionarPagamento(pagamento);
            repositorioVendas.SalvarPagamento(idVenda, pagamento);
            repositorioVendas.Salvar(venda);

            var retorno = CriarRetorno(venda, new RetornoPagamentoAdicionar());
            // This id is the value ExcluirPagamento later takes as idPagamento.
            retorno.IdPagamentoVenda = pagamento.Id;
            return retorno;
        }

        public RetornoPagamento ExcluirPagamento(long idVenda, long idPagamento)
        {
            var venda = repositorioVendas.Obter(idVenda);
            VerificarSeVendaPodeSerAlterada(venda);

            var pagamento = repositorioVendas.ObterPagamento(idPagamento);
            // The payment is removed from the sale object first and then from storage. The sale is
            // saved last, so its stored figures follow the removal.
            venda.RemoverPagamento(pagamento);
            repositorioVendas.RemoverPagamento(idPagamento);
            repositorioVendas.Salvar(venda);

            return CriarRetorno(venda, new RetornoPagamento());
        }

        /// <summary>
        /// A percentage applies to the sale total; the discount may not exceed what is still due.
        /// No value, or a discount of zero, leaves the sale without discount.
        /// </summary>
        public RetornoPagamentoDesconto DescontoPagamento(OperacaoDeDesconto operacaoDeDesconto)
        {
            var venda = repositorioVendas.Obter(operacaoDeDesconto.IdVenda);
            VerificarSeVendaPodeSerAlterada(venda);

            // Example: 10 percent of a total of 200 gives 20. If only 15 is still due, the check
            // below refuses it.
            var desconto = calculadoraDesconto.Calcular(venda.ValorTotal, operacaoDeDesconto.ValorPercentual, operacaoDeDesconto.ValorEmReais);
            if (desconto.HasValue && desconto.Value > 0)
            {
                if (desconto.Value > venda.CalcularValorRestante())
                {
                    // The percentage error is chosen whenever ValorPercentual has a value, even if
                    // an amount was also given.
                    throw new ErroVarejoException(operacaoDeDesconto.ValorPercentual.HasValue
                        ? ErrosVarejo.Vendas.Pagamentos.DescontoPercentualExcedeValorRestante()
                        : ErrosVarejo.Vendas.Pagamentos.DescontoExcedeValorRestante());
                }

                venda.AplicarDesconto(desconto.Value);
            }
            else
            {
                venda.RemoverDesconto();
            }

            // Both branches reach this save, so clearing the discount is also stored.
            repositorioVendas.Salvar(venda);
            return CriarRetornoDesconto(venda);
        }

        /// <summary>
        /// Only IdVenda is read from the operation.
        /// </summary>
        public RetornoPagamentoDesconto RemoverDesconto(OperacaoDeDesconto operacaoDeDesconto)
        {
            var venda = repositorioVendas.Obter(operacaoDeDesconto.IdVenda);
            VerificarSeVendaPodeSerAlterada(venda);

            venda.RemoverDesconto();
            repositorioVendas.Salvar(venda);
            return CriarRetornoDesconto(venda);
        }

        /// <summary>
        /// The method is generic so that RetornoPagamentoAdicionar, a subtype, receives the same
        /// three figures before its payment id is set. It fills ValorDesconto, where
        /// CriarRetornoDesconto fills DescontoAplicado.
        /// </summary>
        private static T CriarRetorno<T>(Venda venda, T retorno) where T : RetornoPagamento
        {
            retorno.ValorRestante = venda.CalcularValorRestante();
            retorno.ValorTroco = venda.CalcularValorTroco();
            retorno.ValorDesconto = venda.ValorDescontoAplicado;
            return retorno;
        }

        /// <summary>
        /// The discount answer is a separate type, not derived from RetornoPagamento, so it is
        /// filled here with the same figures.
        /// </summary>
        private static RetornoPagamentoDesconto CriarRetornoDesconto(Venda venda)
        {
            return new RetornoPagamentoDesconto
            {
                DescontoAplicado = venda.ValorDescontoAplicado,
                ValorRestante = venda.CalcularValorRestante(),
                ValorTroco = venda.CalcularValorTroco()
            };
        }

        /// <summary>
        /// Every changing method calls this before touching the sale, so a finished sale is left
        /// unchanged. The error text carries the sale id.
        /// </summary>
        private static void VerificarSeVendaPodeSerAlterada(Venda venda)
        {
            if (!venda.PodeSerAlterada())
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico(string.Format("A venda {0} já foi finalizada e não pode ser alterada.", venda.Id)));
        }
    }
}

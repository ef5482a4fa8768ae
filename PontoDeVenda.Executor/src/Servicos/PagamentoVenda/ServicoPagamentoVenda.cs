/*
 * Handles the payment step of a sale: resuming, adding and removing payments, and applying or
 * removing a discount. Each method unwraps the required nullable fields of its request model, and
 * a missing one throws InvalidOperationException. It then calls the sales facade and copies the
 * facade's amounts (remaining value, change, discount, new payment id) into a response model. No
 * state is kept between calls.
 */
using PontoDeVenda.Dominio.Pagamentos;
using PontoDeVenda.Dominio.Vendas.Fachada;
using PontoDeVenda.Dominio.Vendas.Pagamentos;
using PontoDeVenda.Executor.Models.PagamentosVenda;
using PontoDeVenda.Executor.Models.Vendas;

namespace PontoDeVenda.Executor.Servicos.PagamentoVenda
{
    public class ServicoPagamentoVenda
    {
        private readonly IFachadaVenda fachadaVenda;

        public ServicoPagamentoVenda(IFachadaVenda fachadaVenda)
        {
            this.fachadaVenda = fachadaVenda;
        }

        public PagamentoVendaResponseModel Retomar(RetomarPagamentoVendaRequestModel model)
        {
            var retornoPagamento = this.fachadaVenda.RetomarPagamentos(model.IdVenda.Value);

            // Resuming also returns the current discount, which the delete response below leaves
            // out.
            return new PagamentoVendaResponseModel()
            {
                ValorRestante = retornoPagamento.ValorRestante,
                ValorTroco = retornoPagamento.ValorTroco,
                ValorDesconto = retornoPagamento.ValorDesconto
            };
        }

        public AdicionarPagamentoVendaResponseModel Adicionar(AdicionarPagamentoVendaRequestModel model)
        {
            // TipoPagamentoEnum, Valor and IdVenda must all be set. Descricao may be null and is
            // passed as given.
            var pagamento = new PagamentoResumido()
            {
                TipoPagamento = model.TipoPagamentoEnum.Value,
                Descricao = model.Descricao,
                Valor = model.Valor.Value
            };

            var retornoPagamento = this.fachadaVenda.AdicionarPagamento(model.IdVenda.Value, pagamento);

            // The new payment's id is returned so the caller can later remove that payment through
            // Excluir.
            return new AdicionarPagamentoVendaResponseModel()
            {
                ValorRestante = retornoPagamento.ValorRestante,
                ValorTroco = retornoPagamento.ValorTroco,
                IdPagamentoVenda = retornoPagamento.IdPagamentoVenda
            };
        }

        public PagamentoVendaResponseModel Excluir(ExcluirPagamentoVendaRequestModel model)
        {
            var retornoPagamento = this.fachadaVenda.ExcluirPagamento(model.IdVenda.Value, model.IdPagamentoVenda.Value);

            return new PagamentoVendaResponseModel()
            {
                ValorRestante = retornoPagamento.ValorRestante,
                ValorTroco = retornoPagamento.ValorTroco
            };
        }

        public DescontoPagamentoVendaResponseModel Desconto(DescontoPagamentoVendaRequestModel model)
        {
            // ValorEmReais and ValorPercentual are forwarded as given. The facade decides how an
            // amount in reais, a percentage, or both are applied.
            var operacao = new OperacaoDeDesconto()
            {
                IdVenda = model.IdVenda.Value,
                ValorEmReais = model.ValorEmReais,
                ValorPercentual = model.ValorPercentual
            };

            var retorno = this.fachadaVenda.DescontoPagamento(operacao);

            return new DescontoPagamentoVendaResponseModel()
            {
                ValorRestante = retorno.ValorRestante,
                DescontoAplicado = retorno.DescontoAplicado,
                ValorTroco = retorno.ValorTroco
            };
        }

        public DescontoPagamentoVendaResponseModel RemoverDesconto(VendaIdRequestModel model)
        {
            // Only the sale id is set, and the discount amounts keep their defaults.
            var operacao = new OperacaoDeDesconto()
            {
                IdVenda = model.IdVenda.Value
            };

            var retorno = this.fachadaVenda.RemoverDesconto(operacao);

            // Unlike Desconto, this response does not copy the change value.
            return new DescontoPagamentoVendaResponseModel()
            {
                ValorRestante = retorno.ValorRestante,
                DescontoAplicado = retorno.DescontoAplicado
            };
        }
    }
}

/*
 * Edits, removes and adds items on a sale through the sale facade and returns the figures the
 * screen shows. Editing and removing read the sale total back after the facade call, so the total
 * includes the change. Editing also recomputes the item's own amounts locally from the product's
 * stored unit price.
 */
using Belririx.Core._4._0.Extensions;
using PontoDeVenda.Dominio.Vendas.Calculadores;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Fachada;
using PontoDeVenda.Executor.Models.ItemVenda;
using Varejo.Core.Extensions;
using Belririx.Repositorios;

namespace PontoDeVenda.Executor.Servicos.ItemVenda
{
    public class ServicoItemVenda
    {
        private readonly IFachadaVenda fachadaVenda;
        private readonly CalculadoraDesconto calculadoraDesconto;
        private readonly IRepositorio repositorio;

        public ServicoItemVenda(IFachadaVenda fachadaVenda, CalculadoraDesconto calculadoraDesconto, IRepositorio repositorio)
        {
            this.fachadaVenda = fachadaVenda;
            this.calculadoraDesconto = calculadoraDesconto;
            this.repositorio = repositorio;
        }

        public EditarItemVendaResponseModel EditarItem(EditarItemVendaRequestModel model)
        {
            var idItem = model.IdItem.Value;
            decimal quantidade = model.QuantidadeDecimal;

            Item item = repositorio.Obter<Item>(idItem);
            decimal valorUnitario = item.Produto.ValorUnitario;
            
            // For example, quantity 2.5 at a unit price of 4.00 gives 10.00, and a discount of
            // 1.00 leaves a final 9.00. A null from the calculator counts as 0.
            decimal valorTotalItem = (quantidade * valorUnitario).EmDinheiro();
            decimal valorDesconto = calculadoraDesconto.Calcular(valorTotalItem, model.DescontoPercentual, model.DescontoEmReais) ?? 0;
            decimal valorFinal = valorTotalItem - valorDesconto;

            // Only quantity and discount go to the facade; the item total and final value are
            // computed here for the response alone.
            fachadaVenda.EditarItem(idItem, quantidade, valorDesconto);

            decimal totalVenda = fachadaVenda.ObterValorTotalDaVenda(model.IdVenda.Value);

            return new EditarItemVendaResponseModel
            {
                ValorTotalItem = valorTotalItem,
                ValorDesconto = valorDesconto,
                ValorFinalItem = valorFinal,
                TotalVenda = totalVenda,
                QuantidadeFormatada = quantidade.FormatarQuantidadeParaExibicao()
            };
        }

        public ExcluirItemVendaResponseModel ExcluirItem(ExcluirItemVendaRequestModel model)
        {
            fachadaVenda.ExcluirItem(model.IdItem.Value);
            var total = fachadaVenda.ObterValorTotalDaVenda(model.IdVenda.Value);

            return new ExcluirItemVendaResponseModel
            {
                TotalVenda = total
            };
        }

        public AdicionarItemVendaResponseModel AdicionarItem(AdicionarItemVendaRequestModel model)
        {
            var itemResumido = new ItemResumido()
            {
                IdProduto = model.IdProduto.Value,
                Quantidade = model.QuantidadeDecimal,
                ValorDesconto = model.ValorDesconto,
                IdVendedor = model.IdVendedor
            };

            // The facade returns the new item's id, and the displayed quantity is formatted from
            // the request rather than read back.
            var idItem = fachadaVenda.AdicionarItem(model.IdVenda.Value, itemResumido);

            return new AdicionarItemVendaResponseModel()
            {
                IdItem = idItem,
                QuantidadeFormatada = model.QuantidadeDecimal.FormatarQuantidadeParaExibicao()
            };
        }
    }
}

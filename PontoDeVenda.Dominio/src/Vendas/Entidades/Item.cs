using Belririx.Core._4._0.Extensions;
using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Impostos;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// A line of a sale: a copy of the product, the quantity, an optional discount and seller, and
	/// the computed ICMS.
	/// </summary>
	public class Item : Entidade
	{
		/// <summary>
		/// Public so a copy can be made of an item (see the duplication of sales).
		/// </summary>
		public Item()
		{
		}

		public Item(Venda venda, CompProduto produto, decimal quantidade, decimal? valorDesconto, CompVendedor vendedor)
		{
			Venda = venda;
			Produto = produto;
			Quantidade = quantidade;
			ValorDesconto = valorDesconto;
			Vendedor = vendedor;
		}

		public virtual Venda Venda { get; set; }

		public virtual CompProduto Produto { get; set; }

		public virtual decimal Quantidade { get; set; }

		public virtual decimal? ValorDesconto { get; set; }

		public virtual CompVendedor Vendedor { get; set; }

		public virtual ICMSCalculado ICMS { get; set; }

		/// <summary>
		/// Quantity times unit price, in cents; e.g. 3 × 10.005 = 30.02 (rounded to even).
		/// </summary>
		public virtual decimal CalcularValorTotalSemDesconto()
		{
			return (Quantidade * Produto.ValorUnitario).EmDinheiro();
		}

		public virtual decimal CalcularValorTotal()
		{
			return CalcularValorTotalSemDesconto() - (ValorDesconto ?? 0);
		}

		public virtual void Alterar(decimal quantidade, decimal? valorDesconto)
		{
			Quantidade = quantidade;
			ValorDesconto = valorDesconto;
		}
	}
}

/*
 * Turns a short item request into a sale item that holds a copy of the product and the seller, and
 * refreshes that copy when the item is edited. Both entry points build the copy through
 * CriarCompProduto and then call CalcularICMS, which reads the CST from that copy. The copy must
 * therefore be on the item before the tax is worked out. The tax base is the item's own total, so
 * quantity and discount must already be set. An unknown product or seller id raises
 * ErroVarejoException.
 */
using PontoDeVenda.Dominio.Impostos;
using PontoDeVenda.Dominio.Produtos;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendedores;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Dominio.Vendas.Consolidadores
{
	/// <summary>
	/// Builds an item from the product and seller registers: it copies the product's data into the
	/// item and computes the ICMS of the CSTs that carry it (00 and 20).
	/// </summary>
	internal class ConsolidadorItem : IConsolidadorItem
	{
		private readonly IRepositorioProdutos repositorioProdutos;
		private readonly IRepositorioVendedores repositorioVendedores;
		private readonly ICalculadoraICMSParaProdutos calculadoraICMSParaProdutos;

		public ConsolidadorItem(IRepositorioProdutos repositorioProdutos, IRepositorioVendedores repositorioVendedores,
			ICalculadoraICMSParaProdutos calculadoraICMSParaProdutos)
		{
			this.repositorioProdutos = repositorioProdutos;
			this.repositorioVendedores = repositorioVendedores;
			this.calculadoraICMSParaProdutos = calculadoraICMSParaProdutos;
		}

		public Item ConsolidarItem(Venda venda, ItemResumido itemResumido)
		{
			var produto = repositorioProdutos.BuscarPorId(itemResumido.IdProduto);
			if (produto == null)
				throw new ErroVarejoException(ErrosVarejo.ErroGenerico(string.Format("Nenhum produto encontrado com o id {0}", itemResumido.IdProduto)));

			// The unit price is taken from the register only here. Later edits carry the item's
			// own price forward.
			var item = new Item(venda, CriarCompProduto(produto, produto.ValorUnitario), itemResumido.Quantidade,
				itemResumido.ValorDesconto, CriarCompVendedor(itemResumido.IdVendedor));
			// This runs after the Item constructor so that CalcularValorTotal sees the quantity
			// and discount.
			CalcularICMS(item, produto);
			return item;
		}

		/// <summary>
		/// Takes the product's current data again, keeping the unit price the item was sold at. An
		/// item whose product was removed keeps its copy.
		/// </summary>
		public void ReconsolidarItem(Venda venda, Item item)
		{
			var produto = repositorioProdutos.BuscarPorId(item.Produto.Id);
			if (produto == null)
				return;

			// The whole copy is replaced, TransacaoVarejo included. A CST changed in the register
			// can therefore switch ICMS on or off for the item.
			item.Produto = CriarCompProduto(produto, item.Produto.ValorUnitario);
			CalcularICMS(item, produto);
		}

		private void CalcularICMS(Item item, Produto produto)
		{
			var cst = item.Produto.TransacaoVarejo.Cst;
			// Any other CST clears both ICMS blocks, so an item whose product left CST 00/20 keeps
			// no stale tax values.
			if (cst != CstICMS.TributadaIntegralmente00 && cst != CstICMS.ComReducaoBaseCalculo20)
			{
				item.ICMS = null;
				item.Produto.ICMS = null;
				return;
			}

			var valorBaseCalculo = item.CalcularValorTotal();
			item.ICMS = calculadoraICMSParaProdutos.CalcularICMS(produto, valorBaseCalculo);
			// The product copy keeps the base, the rates and the reduction percentage beside the
			// item's computed ICMS. A missing rate is stored as 0.
			item.Produto.ICMS = new ICMS
			{
				ValorBaseCalculo = valorBaseCalculo,
				Aliquota = item.ICMS.Aliquota ?? 0,
				AliquotaFCP = item.ICMS.AliquotaFCP,
				PercentualReducaoBaseCalculo = produto.PercentualReducaoBaseCalculo
			};
		}

		private static CompProduto CriarCompProduto(Produto produto, decimal valorUnitario)
		{
			// A product with no unit of measure gives a null unit description instead of failing.
			return new CompProduto
			{
				Id = produto.Id,
				Codigo = produto.Codigo,
				Descricao = produto.Descricao,
				Referencia = produto.Referencia,
				EAN = produto.EAN,
				EANTributacao = produto.EANTributacao,
				NCM = produto.NCM,
				CEST = produto.CEST,
				CodigoBeneficioFiscal = produto.CodigoBeneficioFiscal,
				CodigoANP = produto.CodigoANP,
				DescricaoANP = produto.DescricaoANP,
				PercentualGLP = produto.PercentualGLP,
				PercentualGNN = produto.PercentualGNN,
				PercentualGNI = produto.PercentualGNI,
				UnidadeComercial = produto.UnidadeMedida?.Descricao,
				UnidadeTributacao = produto.UnidadeMedidaTributacao?.Descricao,
				FatorConversaoUnidadeTributacao = produto.FatorConversaoUnidadeTributacao,
				OrigemMercadoria = produto.OrigemMercadoria,
				ValorUnitario = valorUnitario,
				TransacaoVarejo = new CompTransacaoVarejo
				{
					CFOP = produto.TransacaoVarejo.CFOP,
					Cst = produto.TransacaoVarejo.Cst,
					Csosn = produto.TransacaoVarejo.Csosn
				}
			};
		}

		/// <summary>
		/// A null id means the item has no seller. An id that is not found is an error rather than
		/// being dropped quietly.
		/// </summary>
		private CompVendedor CriarCompVendedor(long? idVendedor)
		{
			if (!idVendedor.HasValue)
				return null;

			var vendedor = repositorioVendedores.BuscarPorId(idVendedor.Value);
			if (vendedor == null)
				throw new ErroVarejoException(ErrosVarejo.ErroGenerico(string.Format("Nenhum vendedor encontrado com o id {0}", idVendedor)));

			return new CompVendedor { Id = vendedor.Id, Nome = vendedor.Nome, Cpf = vendedor.Cpf };
		}
	}
}

using PontoDeVenda.Dominio.Impostos;
using PontoDeVenda.Dominio.Produtos.Enums;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// Copy of the product as the item sold it: its codes, units, fiscal data and unit price. Id is
	/// the product's id.
	/// </summary>
	public class CompProduto
	{
		public virtual long Id { get; set; }

		public virtual string Codigo { get; set; }

		public virtual string Descricao { get; set; }

		public virtual string Referencia { get; set; }

		public virtual string EAN { get; set; }

		public virtual string EANTributacao { get; set; }

		public virtual string NCM { get; set; }

		public virtual string CEST { get; set; }

		public virtual string CodigoBeneficioFiscal { get; set; }

		public virtual int? CodigoANP { get; set; }

		public virtual string DescricaoANP { get; set; }

		public virtual decimal? PercentualGLP { get; set; }

		public virtual decimal? PercentualGNN { get; set; }

		public virtual decimal? PercentualGNI { get; set; }

		public virtual string UnidadeComercial { get; set; }

		public virtual string UnidadeTributacao { get; set; }

		public virtual decimal? FatorConversaoUnidadeTributacao { get; set; }

		public virtual OrigemMercadoria OrigemMercadoria { get; set; }

		public virtual decimal ValorUnitario { get; set; }

		public virtual CompTransacaoVarejo TransacaoVarejo { get; set; }

		/// <summary>
		/// The product's ICMS rates; null when the transaction's CST has no ICMS to compute.
		/// </summary>
		public virtual ICMS ICMS { get; set; }
	}
}

using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.TransacoesVarejo;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// Copy of the fiscal codes of the product's retail transaction.
	/// </summary>
	public class CompTransacaoVarejo
	{
		public virtual CFOP CFOP { get; set; }

		public virtual CstICMS? Cst { get; set; }

		public virtual CsosnICMS? Csosn { get; set; }
	}
}

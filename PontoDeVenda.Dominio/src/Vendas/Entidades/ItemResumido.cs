namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// What the caller gives to add an item: product, optional seller, quantity and discount.
	/// </summary>
	public class ItemResumido
	{
		public long IdProduto { get; set; }

		public long? IdVendedor { get; set; }

		public decimal Quantidade { get; set; }

		public decimal? ValorDesconto { get; set; }
	}
}

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// Copy of the salesperson of an item. Id is the salesperson's id.
	/// </summary>
	public class CompVendedor
	{
		public virtual long? Id { get; set; }

		public virtual string Nome { get; set; }

		public virtual long Cpf { get; set; }
	}
}

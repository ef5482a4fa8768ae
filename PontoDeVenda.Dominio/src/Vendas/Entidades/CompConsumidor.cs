namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// Copy of the consumer's data taken into the sale, so later edits of the register do not change
	/// an issued note. Id is the consumer's id.
	/// </summary>
	public class CompConsumidor
	{
		public virtual long Id { get; set; }

		public virtual string Nome { get; set; }

		public virtual long? CpfCnpj { get; set; }

		public virtual string Email { get; set; }

		public virtual long? Telefone { get; set; }

		public virtual string IdEstrangeiro { get; set; }

		public virtual CompEndereco Endereco { get; set; }
	}
}

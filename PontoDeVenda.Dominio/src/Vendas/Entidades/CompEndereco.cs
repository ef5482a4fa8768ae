namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// Copy of the consumer's address as the note needs it: names and official codes.
	/// </summary>
	public class CompEndereco
	{
		public virtual string Logradouro { get; set; }

		public virtual string Numero { get; set; }

		public virtual string Bairro { get; set; }

		public virtual string Complemento { get; set; }

		public virtual string NomeMunicipio { get; set; }

		public virtual string SiglaUF { get; set; }

		public virtual string NomePais { get; set; }

		public virtual int? CEP { get; set; }

		public virtual int? CodigoMunicipio { get; set; }

		public virtual int? CodigoUF { get; set; }

		public virtual int? CodigoPais { get; set; }
	}
}

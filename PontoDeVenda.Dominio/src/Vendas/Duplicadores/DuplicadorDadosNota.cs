using AutoMapper;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Vendas.Duplicadores
{
	/// <summary>
	/// A copied sale gets its own note with the series, number and emission time only: key,
	/// protocol and stored XML belong to the original note.
	/// </summary>
	public class DuplicadorDadosNota : IValueResolver<Venda, Venda, Nota>
	{
		public Nota Resolve(Venda source, Venda destination, Nota destMember, ResolutionContext context)
		{
			return new Nota
			{
				Serie = source.Nota.Serie,
				Numero = source.Nota.Numero,
				DataHoraEmissao = source.Nota.DataHoraEmissao
			};
		}
	}
}

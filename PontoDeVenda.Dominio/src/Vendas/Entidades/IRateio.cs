/*
 * Splits an amount into a list of parts, either by a list of weights or over a number of items.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	public interface IRateio
	{
		IList<decimal> RatearValor(decimal valorRateio, IList<decimal> pesos);

		IList<decimal> RatearValor(decimal valorRateio, int numeroItens);
	}
}

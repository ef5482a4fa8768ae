/*
 * Splits lists into consecutive chunks of a maximum size and converts the elements of an object
 * list to a target type. Both splitters keep element order. Conversion uses the component-model
 * type converter with the given culture, or with the current culture, and silently drops elements
 * whose conversion throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Belririx.Core._4._0.Extensions
{
	public static class ListExtensions
	{
		public static IList<List<T>> DividirLista<T>(this List<T> lista, int maxItensPorSecao)
		{
			IList<List<T>> result = new List<List<T>>();
			// Section count is the ceiling of Count / max, computed in decimal, so 10 items with
			// max 4 give 3 sections; a max of zero throws DivideByZeroException.
			var numeroDeSecoes = Math.Ceiling(lista.Count/Convert.ToDecimal(maxItensPorSecao));
			for(var i = 0; i < numeroDeSecoes; i++)
			{
				var ehUltimaSecao = i == (numeroDeSecoes - 1);
				// Each section starts at i*max. The last one takes Count % max items, or a full
				// max when that remainder is zero, so 10 items with max 4 yield 4, 4 and 2.
				result.Add(new List<T>(lista.GetRange((int.Parse(i.ToString())*maxItensPorSecao),
					ehUltimaSecao
						? (lista.Count%maxItensPorSecao) > 0 ? (lista.Count%maxItensPorSecao) : maxItensPorSecao
						: maxItensPorSecao)));
			}
			return result;
		}

		public static List<object> ConverterTodosOsValoresDaLista(this IList<object> lista, Type converterPara)
		{
			return ConverterTodosOsValoresDaLista(lista, converterPara, CultureInfo.CurrentCulture);
		}

		public static List<object> ConverterTodosOsValoresDaLista(this IList<object> lista, Type converterPara, CultureInfo cultureInfo)
		{
			var converter = TypeDescriptor.GetConverter(converterPara);
			var novaLista = new List<object>();
			if (converter != null)
			{
				foreach (var o in lista)
				{
					try
					{
						// Values already of exactly the target type are kept as they are, and
						// everything else, null included, goes through ConvertFrom. A throw is
						// swallowed by the catch below, so the result can be shorter than the
						// input.
						novaLista.Add(o != null && o.GetType() == converterPara ? o : converter.ConvertFrom(null, cultureInfo, o));
					}
					catch
					{}	
				}				
			}
			return novaLista;
		}

		/// <summary>
		/// Groups by index / qtde, so 5 items with qtde 2 give [a,b], [c,d], [e]; an empty source
		/// gives an empty list.
		/// </summary>
		public static List<List<T>> Dividir<T>(this IEnumerable<T> source, int qtde)
		{
			return source
			  .Select((x, i) => new { Index = i, Value = x })
			  .GroupBy(x => x.Index / qtde)
			  .Select(x => x.Select(v => v.Value).ToList())
			  .ToList();
		}
	}
}

/*
 * Reduces a string to its digits or its ASCII letters by joining every regex match in order; when
 * HasValue reports no value, null is returned.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Belririx.Core._4._0.Extensions
{
	public static class RegexExtensions
	{
		public static string ObterSomenteOsNumeros(this string valor)
		{
			return AplicarRegex(valor, @"\d+");
		}

		public static string ObterSomenteLetrasAZaz(this string valor)
		{
			return AplicarRegex(valor, @"[a-zA-Z]+");
		}

		private static string AplicarRegex(string valor, string pattern)
		{
			if (!valor.HasValue())
				return null;
			var sb = new StringBuilder();
			var m = Regex.Matches(valor, pattern);
			foreach (var a in m)
			{
				sb.Append(a);
			}
			return sb.ToString();
		}
	}
}

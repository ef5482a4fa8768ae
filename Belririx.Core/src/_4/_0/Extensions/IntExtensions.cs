/*
 * Turns int and nullable int values into text: plain digits, an eight-digit zero-padded CEP for
 * serialization, or a hyphenated CEP for display, with nullable overloads returning an empty
 * string when there is no value.
 */
namespace Belririx.Core._4._0.Extensions
{
	public static class IntExtensions
	{
		public static string SafeToString(this int? valor)
		{
			return valor.HasValue ? valor.Value.ToString() : string.Empty;
		}

		public static string FormatarCEPParaSerializacao(this int valor)
		{
			return valor.ToString("D8");
		}

		public static string FormatarCEPParaSerializacao(this int? valor)
		{
			return valor.HasValue ? valor.Value.FormatarCEPParaSerializacao() : "";
		}

		public static string FormatarCEPParaExibicao(this int valor)
		{
			// The custom pattern prints at least eight digits with a hyphen before the last three,
			// so 1310100 becomes "01310-100".
			return valor.ToString(@"00000-000");
		}

		public static string FormatarCEPParaExibicao(this int? valor)
		{
			return valor.HasValue ? valor.Value.FormatarCEPParaExibicao() : "";
		}

		public static int ObterValor(this int? valor)
		{
			return valor ?? 0;
		}
	}
}

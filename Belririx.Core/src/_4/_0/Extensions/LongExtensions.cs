/*
 * Formats long values holding CNPJ, IE and CPF numbers, either as zero-padded XML text or as
 * punctuated display text. It also checks CNPJ and CPF validity by delegating to ValidadorCpfCnpj.
 * The non-nullable overloads forward to the nullable or padded overloads, so each format and each
 * check is written once.
 */
using Belririx.Core.Dominio.Servicos.Validacao;

namespace Belririx.Core._4._0.Extensions
{
	public static class LongExtensions
	{
		public static string FormataCnpjParaXml(this long valor)
		{
			// CNPJ and IE share the same 14-digit width.
			return FormatarParaXml(valor, 14);
		}

		public static string FormataIEParaXml(this long valor)
		{
			return FormatarParaXml(valor, 14);
		}

		public static string FormataCpfParaXml(this long valor)
		{
			return FormatarParaXml(valor, 11);
		}

		public static string FormatarParaXml(this long valor)
		{
			return valor.ToString();
		}

		public static string FormatarParaXml(this long valor, int numeroCasas)
		{
			// Left-pads the decimal digits to numeroCasas, so 191 with 14 becomes
			// "00000000000191"; longer values are not cut.
			return valor.ToString().PadLeft(numeroCasas, '0');
		}

		public static string FormatarParaXml(this long? valor)
		{
			// A missing value gives null here, whereas the display formatters below give an empty
			// string.
			return valor.HasValue ? valor.Value.FormatarParaXml() : null;
		}

		public static string FormatarParaXml(this long? valor, int numeroCasas)
		{
			return valor.HasValue ? valor.Value.FormatarParaXml(numeroCasas) : null;
		}

		public static string SafeToString(this long? valor)
		{
			return valor.HasValue ? valor.Value.ToString() : string.Empty;
		}

		public static string FormatarCNPJParaExibicao(this long valor)
		{
			// Escaped literals around 14 digits: 191 becomes "00.000.000/0001-91".
			return valor.ToString(@"00\.000\.000\/0000\-00");
		}

		public static string FormatarCNPJParaExibicao(this long? valor)
		{
			return valor.HasValue ? valor.Value.FormatarCNPJParaExibicao() : "";
		}

		public static string FormatarCPFParaExibicao(this long valor)
		{
			// Escaped literals around 11 digits: 12345678909 becomes "123.456.789-09".
			return valor.ToString(@"000\.000\.000\-00");
		}

		public static string FormatarCPFParaExibicao(this long? valor)
		{
			return valor.HasValue ? valor.Value.FormatarCPFParaExibicao() : "";
		}

		public static string FormatarCEPParaExibicao(this long? valor)
		{
			// Reuses the int? display formatter through a narrowing cast.
			return ((int?) valor).FormatarCEPParaExibicao();
		}

		public static long ObterValor(this long? valor)
		{
			return valor ?? 0;
		}

		public static bool EhUmCnpjValido(this long valor)
		{
			return EhUmCnpjValido((long?) valor);
		}

		public static bool EhUmCnpjValido(this long? valor)
		{
			return new ValidadorCpfCnpj().ValidaCnpj(valor);
		}

		public static bool EhUmCnpjValido(this string valor)
		{
			return new ValidadorCpfCnpj().ValidaCnpj(valor);
		}

		public static bool EhUmCpfValido(this long valor)
		{
			return EhUmCpfValido((long?) valor);
		}

		public static bool EhUmCpfValido(this long? valor)
		{
			return new ValidadorCpfCnpj().ValidaCpf(valor);
		}

		public static bool EhUmCpfValido(this string valor)
		{
			return new ValidadorCpfCnpj().ValidaCpf(valor);
		}
	}
}

/*
 * Formats a decimal through a small mask language, logging the failure and returning the plain
 * culture string when a mask cannot be applied. Mascara routes by mask shape: "0:n" or "#:n" pads
 * to n places, and for fractional values a mask holding the culture's decimal separator aligns the
 * fraction digits. "D" or "D:n" groups thousands, masks made only of #, 0, comma and dot are
 * right-aligned to the value, and masks with other literals fill from the right.
 */
using System;
using System.Linq;
using System.Reflection;
using log4net;
using Belririx.Core.Constante;

namespace Belririx.Core._4._0.Extensions
{
	public static class MascaraExtensions
	{
		private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static string Mascara(this decimal conteudo, string mascara)
		{
			try
			{
				// The helpers treat everything in conteudoString past valorInteiroDecimalString's
				// length as the fraction part, separator included.
				var conteudoString = conteudo.ToString(Constantes.DefaultCulture);
				var valorInteiroDecimal = Math.Truncate(conteudo);
				var valorInteiroDecimalString = valorInteiroDecimal.ToString();
				// Only a nonzero fraction counts, so 10.00m takes the whole-value branches.
				var conteudoEhDecial = valorInteiroDecimal - conteudo != 0;
				if (conteudoEhDecial)
				{
					if (mascara.StartsWith("0:") || mascara.StartsWith("#:"))
					{
						return AplicarMascaraDecimalComprimida(conteudo, mascara, conteudoString, valorInteiroDecimalString);
					}
					var separadorDecimal = char.Parse(Constantes.DefaultCulture.NumberFormat.NumberDecimalSeparator);
					if (mascara.Contains(separadorDecimal))
					{
						return AplicarMascaraDecimalExpandida(mascara, conteudoString, valorInteiroDecimalString, separadorDecimal);
					}
				}
				else
				{
					if (mascara.StartsWith("0:") || mascara.StartsWith("#:"))
					{
						return AplicarMascaraInteiro(conteudo, mascara, conteudoString);
					}
				}
				if (mascara.StartsWith("D"))
				{
					return AplicarMascaraDeMilhar(mascara, conteudoString, valorInteiroDecimalString);
				}
				// True when the mask has any literal other than #, 0, comma and dot.
				var ehSomenteUmaMascaraDeValor = mascara.Any(x => x != '#' && x != '0' && x != ',' && x != '.');
				if (!ehSomenteUmaMascaraDeValor)
				{
					// A pure placeholder mask shorter than the value gets leading zeros so no
					// digit is dropped: 12345 with "000" prints "12345".
					mascara = conteudoString.Length > mascara.Length ? mascara.PadLeft(conteudoString.Length, '0') : mascara;
					return AplicarMascaraDecimal(mascara, conteudoString);
				}
				return AplicarMascara(mascara, String.Empty, conteudoString);
			}
			catch (Exception ex)
			{
				// Any failure ends here, such as a null mask or a count after the colon that
				// int.Parse rejects.
				const string exemplos = "Exemplos de Máscara: " +
										"\nEntrada: '10.94' Máscara: '0:5' Saída: '00010,94'"+
										"\nEntrada: '10.94' Máscara: '0:-5' Saída: '10,94000'" +
										"\nEntrada: '1034.94' Máscara: '0:3' Saída: '1034,94'"+
										"\nEntrada: '1034.94' Máscara: '0:-1' Saída: '1034,94'"+
										"\nEntrada: '10.94' Máscara: '#:-8' Saída: '10,94      '" +
										"\nEntrada: '2' Máscara: '#:4' Saída: '   2'"+
										"\nEntrada: '2' Máscara: '####' Saída: '   2'"+
										"\nEntrada: '2' Máscara: '00000' Saída: '00002'"+
										"\nEntrada: '989962' Máscara: '000' Saída: '989962'" +
										"\nEntrada: '10.94' Máscara: '000.000.000,000' Saída: '000.000.010,940'"+
										"\nEntrada: '10023.94' Máscara: 'D' Saída: '10.023,94'"+
										"\nEntrada: '23.94' Máscara: 'D' Saída: '23,94'"+
										"\nEntrada: '10023.94' Máscara: 'D:3' Saída: '10.023,940'"+
										"\nEntrada: '10023.94' Máscara: 'D:1' Saída: '10.023,9'" +
										"\nEntrada: '10.9487' Máscara: '###.###.###,00' Saída: '   .   . 10,9487'"+
										"\nEntrada: '10.94' Máscara: '###.###.###,000' Saída: '   .   . 10,940'" +
										"\nEntrada: '256' Máscara: '   ABC-###000' Saída: '   ABC-   256'"+
										"\nEntrada: '2569' Máscara: '   ABC-###000' Saída: '   ABC-  2569'"+
										"\nEntrada: '2569336' Máscara: '   ABC-###000' Saída: '   ABC-569336'"+
										"\nEntrada: '36' Máscara: '   ABC-##0000' Saída: '   ABC-  0036'" +
										"\nEntrada: '1112345678' Máscara: '(##) ####-####' Saída: '(11) 1234-5678'";
				logger.ErrorFormat("Máscara '{0}' não tratada. Conteúdo '{1}'. " + exemplos + "; Exceção: {2}", mascara, conteudo, ex);
				return conteudo.ToString(Constantes.DefaultCulture);
			}
		}

		/// <summary>
		/// Walks the mask from its end while taking value characters from the end. Each # or 0
		/// takes one value character and literals are copied; once the value runs out, # gives a
		/// space and 0 a zero. Surplus leading value characters are dropped. Example: 7 with
		/// "X-#00" gives "X- 07".
		/// </summary>
		private static String AplicarMascara(string mascara, string resultado, string conteudoString)
		{
			for (var i = mascara.Length - 1; i >= 0; i--)
			{
				if (conteudoString.Length - 1 < 0)
				{
					switch (mascara[i])
					{
						case '#':
							resultado = string.Format(" {0}", resultado);
							break;
						case '0':
							resultado = string.Format("0{0}", resultado);
							break;
						default:
							resultado = string.Format("{0}{1}", mascara[i], resultado);
							break;
					}
				}
				else
				{
					switch (mascara[i])
					{
						case '#':
						case '0':
							resultado = string.Format("{0}{1}", conteudoString[conteudoString.Length - 1], resultado);
							conteudoString = conteudoString.Length - 2 < 0 ? string.Empty : conteudoString.Substring(0, conteudoString.Length - 1);
							break;
						default:
							resultado = string.Format("{0}{1}", mascara[i], resultado);
							break;
					}
				}
			}
			return resultado;
		}

		/// <summary>
		/// Inserts a dot before every third integer digit from the right, with a leading minus
		/// counting as one more character, then appends the fraction. The fraction is copied
		/// unchanged without ":n", cut to n digits without rounding when longer, and zero-padded
		/// after a comma when shorter. Example: 1234567.5 with "D:2" gives "1.234.567,50".
		/// </summary>
		private static string AplicarMascaraDeMilhar(string mascara, string conteudoString, string valorInteiroDecimalString)
		{
			string strMascara;
			var splitMascara = mascara.Split(':');
			var qtdeCaracteresDecimal = splitMascara.Length > 1 ? int.Parse(splitMascara[1]) : -1;
			var resultado = valorInteiroDecimalString.Length;
			strMascara = valorInteiroDecimalString;
			while (resultado > (valorInteiroDecimalString.StartsWith("-") ? 4 : 3))
			{
				resultado -= 3;
				strMascara = strMascara.Insert(resultado, ".");
			}
			if (qtdeCaracteresDecimal == -1)
			{
				strMascara += conteudoString.Substring(valorInteiroDecimalString.Length);
			}
			else
			{
				if ((conteudoString.Length - valorInteiroDecimalString.Length - 1) > qtdeCaracteresDecimal)
				{
					strMascara += conteudoString.Substring(valorInteiroDecimalString.Length, qtdeCaracteresDecimal + 1);
				}
				else
				{
					var caracteresDecimais = conteudoString.Length > valorInteiroDecimalString.Length ? conteudoString.Substring(valorInteiroDecimalString.Length + 1) : string.Empty;
					strMascara = string.Format("{0},{1}", strMascara, caracteresDecimais.PadRight(qtdeCaracteresDecimal, '0'));
				}
			}
			return strMascara;
		}

		/// <summary>
		/// Pads the shorter fraction part, mask or value, with '0' on the right so the two line up
		/// before filling. With a comma separator, 3.5 and "00,00" becomes "3,50" and prints
		/// "03,50".
		/// </summary>
		private static string AplicarMascaraDecimalExpandida(string mascara, string conteudoString, string valorInteiroDecimalString, char separadorDecimal)
		{
			var mascaraCaracteresDecimais = mascara.Substring(mascara.IndexOf(separadorDecimal));
			var tamanhoCaracteresDecimais = conteudoString.Length - valorInteiroDecimalString.Length;
			if (mascaraCaracteresDecimais.Length > tamanhoCaracteresDecimais)
				conteudoString = conteudoString.PadRight(valorInteiroDecimalString.Length + mascaraCaracteresDecimais.Length, '0');
			else
				mascara = mascara.PadRight(mascara.Length + (tamanhoCaracteresDecimais - mascaraCaracteresDecimais.Length), '0');
			return AplicarMascaraDecimal(mascara, conteudoString);
		}

		/// <summary>
		/// Left-pads to the fraction part's length plus n, or for negative n right-pads to the
		/// fraction part's length plus -n. With a comma separator, 3.5 gives "0003,5" for "0:4" and
		/// "3,5  " for "#:-3". When neither condition holds, the plain culture string is returned.
		/// </summary>
		private static string AplicarMascaraDecimalComprimida(decimal conteudo, string mascara, string conteudoString, string valorInteiroDecimalString)
		{
			var split = mascara.Split(':');
			var c = split[0] == "0" ? '0' : ' ';
			var numeroCasas = int.Parse(split[1]);
			if (numeroCasas > 0 && numeroCasas > valorInteiroDecimalString.Length)
			{
				return conteudoString.PadLeft((conteudoString.Length - valorInteiroDecimalString.Length) + numeroCasas, c);
			}
			if ((numeroCasas*-1) > (conteudoString.Length - valorInteiroDecimalString.Length))
			{
				return conteudoString.PadRight((conteudoString.Length - valorInteiroDecimalString.Length) + (numeroCasas*-1), c);
			}
			return conteudo.ToString(Constantes.DefaultCulture);
		}

		/// <summary>
		/// Whole-value form of the same rule, padding the whole string to n: 42 gives "00042" for
		/// "0:5" and "42  " for "#:-4".
		/// </summary>
		private static string AplicarMascaraInteiro(decimal conteudo, string mascara, string conteudoString)
		{
			var split = mascara.Split(':');
			var c = split[0] == "0" ? '0' : ' ';
			var numeroCasas = int.Parse(split[1]);
			if (numeroCasas > 0 && numeroCasas > conteudoString.Length)
			{
				return conteudoString.PadLeft(numeroCasas, c);
			}
			if ((numeroCasas * -1) > conteudoString.Length)
			{
				return conteudoString.PadRight(numeroCasas * -1, c);
			}
			return conteudo.ToString(Constantes.DefaultCulture);
		}

		/// <summary>
		/// Right-aligns the value under the mask and fills from left to right. In the last
		/// value-length positions, # and 0 take the next value character, and any other mask
		/// character is printed in place of the value character it skips, so literals must line up
		/// with the value's separators. Earlier positions give a space for #, a zero for 0, or the
		/// literal itself. Example: 7 with "#00" gives " 07".
		/// </summary>
		private static string AplicarMascaraDecimal(string mascara, string conteudoString)
		{
			var resultado = string.Empty;
			var indiceString = 0;
			for (var i = 0; i < mascara.Length; i++)
			{
				if ((mascara.Length - i) <= conteudoString.Length)
				{
					switch (mascara[i])
					{
						case '#':
						case '0':
							resultado = string.Format("{0}{1}", resultado, conteudoString[indiceString]);
							indiceString++;
							break;
						default:
							resultado = string.Format("{0}{1}", resultado, mascara[i]);
							indiceString++;
							break;
					}
				}
				else
				{
					switch (mascara[i])
					{
						case '#':
							resultado = string.Format("{0} ", resultado);
							break;
						case '0':
							resultado = string.Format("{0}0", resultado);
							break;
						default:
							resultado = string.Format("{0}{1}", resultado, mascara[i]);
							break;
					}
				}
			}
			return resultado;
		}
	}
}

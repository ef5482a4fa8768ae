/*
 * Formats and rounds decimals. XML output uses en-US patterns with a '.' decimal point and no
 * grouping; display output and EmReais use pt-BR, with '.' grouping and a ',' decimal point.
 * Nullable overloads delegate to the non-nullable ones but differ on null: some return null, some
 * an empty string, and one a replacement supplied by the caller.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Belririx.Core.Constante;

namespace Belririx.Core._4._0.Extensions
{
    public static class DecimalExtensions
    {
        public static readonly CultureInfo CultureEnUs = new CultureInfo("en-us");
        public static readonly CultureInfo CulturePtBr  = new CultureInfo("pt-br");

        public static string FormatarParaXml(this decimal valor)
        {            
            // Always two decimals, so 1234.5 becomes "1234.50".
            return valor.ToString("##0.00", CultureEnUs.NumberFormat);
        }

        public static string FormatarParaXml(this decimal valor, int numeroCasasAposVirgula)
        {
            // Adds one '0' per requested decimal place, so 3 gives "##0.000" and 1.5 becomes
            // "1.500".
            var formato = new StringBuilder("##0.");
            for (int i = 0; i < numeroCasasAposVirgula; i++)
                formato.Append("0");

            return valor.ToString(formato.ToString(), CultureEnUs.NumberFormat);
        }

        public static string FormatarParaXml(this decimal? valor)
        {
            return valor.HasValue ? FormatarParaXml(valor.Value) : null;
        }

        public static decimal ObterValor(this decimal? valor)
        {
            // Null reads as 0.
            return valor.HasValue ? valor.Value : 0m;
        }

        public static string FormatarParaXml(this decimal? valor, int numeroCasasAposVirgula)
        {
            return valor.HasValue ? FormatarParaXml(valor.Value, numeroCasasAposVirgula) : null;
        }

        public static string FormatarParaVisualizacao(this Decimal valor)
        {
            // Shows at least two and at most ten decimals: 1234.5 becomes "1.234,50" and 0.123456
            // becomes "0,123456".
            return valor.ToString("#,##0.00########", CulturePtBr.NumberFormat);
        }

        public static string FormatarParaVisualizacao(this Decimal? valor)
        {
            return valor.HasValue ? FormatarParaVisualizacao(valor.Value) : string.Empty;
        }

        public static string FormatarParaVisualizacao(this decimal? valor, int numeroCasasAposVirgula)
        {
            return valor.HasValue ? FormatarParaVisualizacao(valor.Value, numeroCasasAposVirgula) : null;
        }

        public static string FormatarParaVisualizacao(this Decimal valor, int numeroCasasAposVirgula)
        {
            // Passing null keeps zero formatted as a number instead of replaced.
            return FormatarParaVisualizacao(valor, numeroCasasAposVirgula, null);
        }

        public static string FormatarParaVisualizacao(this decimal? valor, int numeroCasasAposVirgula, string valorSeZeroOuNulo)
        {
            return valor.HasValue ? FormatarParaVisualizacao(valor.Value, numeroCasasAposVirgula, valorSeZeroOuNulo) : valorSeZeroOuNulo;
        }

        public static string FormatarParaVisualizacao(this Decimal valor, int numeroCasasAposVirgula, string valorSeZeroOuNulo)
        {
            // Zero is replaced only when a replacement is supplied. For a null decimal?, the
            // nullable overload returns the replacement directly.
            if(valor == decimal.Zero && valorSeZeroOuNulo != null) return valorSeZeroOuNulo;

            var formato = new StringBuilder("#,##0.");
            for (int i = 0; i < numeroCasasAposVirgula; i++)
                formato.Append("0");

            return valor.ToString(formato.ToString(), CulturePtBr.NumberFormat);
        }

        public static string FormatarComExpoenteBase10(this decimal valor, int expoenteDaBase10)
        {
            // Scales by 10 to the given power before formatting, so 1.5 with 2 gives "150,00". A
            // power too large for decimal makes the cast throw OverflowException.
            valor *= (decimal)Math.Pow(10, expoenteDaBase10);
            return FormatarParaVisualizacao(valor);
        }

        public static string FormatarComExpoenteBase10(this decimal? valor, int expoenteBase10)
        {
            return valor.HasValue ? FormatarComExpoenteBase10(valor.Value, expoenteBase10) : null;
        }

        public static string EmReais(this decimal decimalValue)
        {
            return EmReais(decimalValue, 2);
        }

        public static string EmReais(this decimal decimalValue, int? casasDecimais)
        {
            // Fixed-point with pt-BR separators and no grouping or currency symbol, so 1234.5
            // gives "1234,50". A null count means two places.
            return decimalValue.ToString("F" + (casasDecimais ?? 2), CulturePtBr);
        }

        public static string EmReais(this decimal? decimalValue)
        {
            return decimalValue.HasValue
                       ? EmReais(decimalValue.Value)
                       : string.Empty;
        }

        public static string EmReais(this decimal? decimalValue, int? casasDecimais)
        {
            return decimalValue.HasValue
                       ? EmReais(decimalValue.Value, casasDecimais)
                       : string.Empty;
        }

        public static decimal EmDinheiro(this decimal decimalValue, int casasDecimais = 2)
        {
            // Banker's rounding: 2.345 becomes 2.34 and 2.355 becomes 2.36.
            return Decimal.Round(decimalValue, casasDecimais, MidpointRounding.ToEven);
        }

        public static decimal? EmDinheiro(this decimal? decimalValue, int casasDecimais = 2)
        {
            if (decimalValue.HasValue)
                return decimalValue.Value.EmDinheiro(casasDecimais);

            return null;
        }

        public static decimal Truncar(this decimal decimalValue, int casasDecimais = 2)
        {
            var power = Convert.ToDecimal(Math.Pow(10, casasDecimais));
            // Cuts toward zero without rounding, so 2.349 becomes 2.34 and -2.349 becomes -2.34.
            var temp = Math.Truncate(decimalValue * power);
            return temp / power;
        }
    }
}

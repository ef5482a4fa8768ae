/*
 * Formatting helpers for decimal. Money goes through the standard C currency format in the
 * library's CulturePtBr culture, and quantities go through the library's FormatarParaVisualizacao
 * with four places.
 */
using System;
using System.Globalization;
using Belririx.Core._4._0.Extensions;

namespace Varejo.Core.Extensions
{
    /// <summary>
    /// Métodos de extensão da classe <see cref="Decimal"/>
    /// </summary>
    public static class DecimalExtensions
    {
        /// <summary>
        /// Converte o <see cref="Decimal"/> para string no formato monetário (R$).
        /// </summary>
        /// <param name="valor">O valor a ser formatado.</param>
        /// <param name="numeroCasas">opção do número de casas no máximo que a string vai ter</param>.
        /// <returns>String formatada.</returns>
        public static string FormatarEmReais(this decimal valor, int numeroCasas = 2)
        {
            var culture = Belririx.Core._4._0.Extensions.DecimalExtensions.CulturePtBr; // Utilizando CultureInfo: 'CultureInfo.GetCultureInfo("pt-BR")' o teste: 'Conversao_emReais_DeveForarFormatoDinheiro' não funciona corretamente, não está convertendo o valor para 'R$'.
            // Builds a currency format string with numeroCasas decimal places, for example 3 gives
            // "C3". Extra digits are rounded and missing ones are padded with zeros.
            var formato = string.Format("C{0}", numeroCasas);

            return valor.ToString(formato, culture);
        }

        public static string FormatarQuantidadeParaExibicao(this decimal quantidade)
        {
            return quantidade.FormatarParaVisualizacao(4);
        }
    }
}

/*
 * Lets nullable decimals use the same money formatting, treating null as zero.
 */
using System;

namespace Varejo.Core.Extensions
{
    public static class DecimalNullableExtensions
    {
        /// <summary>
        /// Converte o <see cref="Decimal"/> para string no formato monetário (R$).
        /// </summary>
        /// <param name="valor">O valor a ser formatado.</param>
        /// <param name="numeroCasas">opção do número de casas no máximo que a string vai ter</param>.
        /// <returns>String formatada.</returns>
        public static string FormatarEmReais(this decimal? valor, int numeroCasas = 2)
        {
            // The qualified call targets the non-nullable overload. Null yields a formatted zero
            // rather than an empty string.
            return DecimalExtensions.FormatarEmReais(valor ?? 0, numeroCasas);
        }
    }
}

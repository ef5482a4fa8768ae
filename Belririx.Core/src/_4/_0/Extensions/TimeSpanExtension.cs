/*
 * Formats a TimeSpan as hh:mm:ss for display; whole days are not shown.
 */
using System;

namespace Belririx.Core._4._0.Extensions
{
    public static class TimeSpanExtension
    {
        public static string FormatarHoraParaExibirUsuario(this TimeSpan valor)
        {
            return valor.ToString(@"hh\:mm\:ss");
        }
    }
}

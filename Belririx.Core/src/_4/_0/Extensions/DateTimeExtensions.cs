/*
 * Converts dates to and from strings: fixed ISO-style patterns for XML, pt-BR day/month/year
 * patterns for display, and parsing of strings that carry an offset. Nullable overloads delegate
 * to the non-nullable ones and return an empty string for null. The offset formatters instead
 * return null when the text cannot be parsed.
 */
using System;
using System.Globalization;
using Belririx.Core.Constante;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core._4._0.Extensions
{
    public static class DateTimeExtensions
    {
        public static string FormatarParaXml(this DateTime data)
        {
            return data.ToString("yyyy-MM-dd");
        }

        public static string FormatarDataEHoraParaXml(this DateTime data)
        {
            // No culture is passed, so the current culture's time separator replaces ':' and its
            // calendar decides the year.
            return data.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        public static string FormatarParaExibirUsuario(this DateTime data)
        {
            return data.ToString("dd/MM/yyyy", Constantes.CulturePtBR);
        }

        public static string FormatarParaExibirUsuario(this DateTime? data)
        {
            return data.HasValue
                       ? FormatarParaExibirUsuario(data.Value)
                       : string.Empty;
        }


        public static string FormatarDataEHoraParaExibirUsuario(this DateTime data)
        {
            return data.ToString("dd/MM/yyyy HH:mm:ss", Constantes.CulturePtBR);
        }

        public static string FormatarHoraParaExibirUsuario(this DateTime data, Boolean incluirSegundos = false)
        {
            // This is also formatted with the current culture, whose time separator replaces ':'.
            return incluirSegundos ? data.ToString("HH:mm:ss") : data.ToString("HH:mm"); 
        }

        public static string FormatarHoraParaExibirUsuario(this DateTime? data, Boolean incluirSegundos = false)
        {
            return data.HasValue
                       ? FormatarHoraParaExibirUsuario(data.Value,incluirSegundos)
                       : string.Empty;
        }

        public static string FormatarDataEHoraParaExibirUsuario(this DateTime? data)
        {
            return data.HasValue
                       ? FormatarDataEHoraParaExibirUsuario(data.Value)
                       : string.Empty;
        }

        public static DateTime ObterData(this DateTime? data)
        {
            // A missing value falls back to the local current time, read anew on each call.
            return data.HasValue == false ? DateTime.Now : data.Value;
        }

        public static string FormatarDataEHoraOffSetParaExibirUsuario(this string data)
        {
            DateTimeOffset dataOffSet;
            // On failure TryParse leaves the default value, which maps to null. Parsing uses the
            // current culture, and text without an offset takes the local one.
            DateTimeOffset.TryParse(data, out dataOffSet);
            return dataOffSet != default(DateTimeOffset) ? 
                dataOffSet.ToString("dd/MM/yyyy HH:mm:ss", Constantes.CulturePtBR) : null;
        }

        public static string FormatarDataEHoraComOFusoOffSetParaExibirUsuario(this string data)
        {
            DateTimeOffset dataOffSet;
            DateTimeOffset.TryParse(data, out dataOffSet);
            return dataOffSet != default(DateTimeOffset) ?
                dataOffSet.ToString("dd/MM/yyyy HH:mm:sszzz", Constantes.CulturePtBR) : null;
        }

        public static DateTime ConverterParaDateTimeDesprezandoTimesZone(this string dataHora, string nomeDoCampoQueContemAData)
        {
            DateTimeOffset dataHoraOffset;
            // Only these three invariant patterns are accepted. A value without an offset is read
            // with the local offset, and .DateTime keeps the written clock time in every case, so
            // "T10:00:00-03:00" gives 10:00 with Kind Unspecified.
            if (DateTimeOffset.TryParseExact(dataHora, new[] { "yyyy-MM-ddTHH:mm:sszzz", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out dataHoraOffset))
            {
                return dataHoraOffset.DateTime;
            }
            throw new FormatoDeDataHoraInvalidaException(dataHora, nomeDoCampoQueContemAData);
        }


        public static DateTime NoInicioDoDia(this DateTime data)
        {
            return data.Date;
        }

        public static DateTime NoFinalDoDia(this DateTime data)
        {
            // Gives 23:59:59 of the same day, so times within the last fractional second of the
            // day fall after it.
            return data.Date.AddDays(1).AddSeconds(-1);
        }
    }
}

/*
 * Parses text such as "3-7" into ranges of comparable values. Parser finds each run of digits
 * joined by dashes or commas, converts the ends with pt-BR culture and orders them with Menor and
 * Maior. ParseRange demands exactly one range, and ObterValoresDoRange expands int or long ranges
 * into each value. Parse failures surface as RangeInvalidoException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Belririx.Core.Exceptions.BelririxCommons;
namespace Belririx.Core.Parsers
{
    public class Range<T>
    {
        public Range() { }

        public Range(T de, T ate)
        {
            De = de;
            Ate = ate;
        }

        public T De { get; set; }

        public T Ate { get; set; }
    }


    public class RangeParser
    {
        /// <summary>
        /// Faz o parse de uma string de range e retorna uma lsita de range
        /// </summary>
        /// <typeparam name="T">tipo do range</typeparam>
        /// <param name="range">range a ser parseado</param>
        /// <returns>lista de ranges</returns>
        public static List<Range<T>> Parser<T>(string range) where T : IComparable
        {
            // Any failure in this block is rethrown as RangeInvalidoException carrying the
            // original text. This includes a null range and a value that cannot be converted to T.
            try
            {
                //resultado 
                var result = new List<Range<T>>();
                Regex regex = new Regex(@"\d{1,}((-\d{1,})|(,\d{1,})?){1,}");
                var matches = regex.Matches(range);
                if (matches.Count > 0)
                {
                    foreach (Match m in matches)
                    {
                        // A match without a dash gives the same value twice, so "5" becomes 5..5.
                        // "10-3" becomes Range(3, 10) after ordering.
                        var ranges = Converter<T>(m.Value);

                        var rng = new Range<T>(Menor(ranges[0], ranges[1]), Maior(ranges[0], ranges[1]));
                        result.Add(rng);
                    }
                }
                // Text with no digits returns an empty list instead of throwing.
                return result;
            }
            catch (Exception)
            {
                throw new RangeInvalidoException(range);
            }
        }

        /// <summary>
        /// Each range is walked from De to Ate inclusive, so "3-5" gives 3, 4, 5. For any type
        /// other than int or long, Incrementar throws InvalidOperationException even for a single
        /// value. That exception is not wrapped as RangeInvalidoException.
        /// </summary>
        public static List<T> ObterValoresDoRange<T>(string range) where T : IComparable
        {
            var result = new List<T>();
            var ranges = Parser<T>(range);
            foreach (var r in ranges)
                for (T i = r.De; i.CompareTo(r.Ate) <= 0; i = Incrementar(i))
                    result.Add(i);

            return result;
        }

        public static Range<T> ParseRange<T>(string range) where T : IComparable
        {
            List<Range<T>> result = Parser<T>(range);
            if (result.Count == 0)
                throw new RangeInvalidoException(range);

            if (result.Count > 1)
                throw new MultiplosRangeException(range);

            return result[0];
        }

        /// <summary>
        /// Splits only on '-' and uses the first two parts; the pt-BR culture governs number
        /// conversion.
        /// </summary>
        private static T[] Converter<T>(string valor)
        {
            var valorSplit = valor.Split('-');
            var culture = new CultureInfo("pt-BR");
            T v1 = (T)Convert.ChangeType(valorSplit[0], typeof(T), culture);
            T v2 = (valorSplit.Length > 1 ? (T)Convert.ChangeType(valorSplit[1], typeof(T), culture) : v1);

            return new T[] { v1, v2 };
        }

        private static T Maior<T>(T v1, T v2) where T : IComparable
        {
            return (v1.CompareTo(v2) == 1 ? v1 : v2);
        }

        private static T Menor<T>(T v1, T v2) where T : IComparable
        {
            return (v1.CompareTo(v2) == -1 ? v1 : v2);
        }

        /// <summary>
        /// Boxes and unboxes through object, because a generic T has no + operator. Only int and
        /// long are supported.
        /// </summary>
        private static T Incrementar<T>(T v)
        {
            if (typeof(T) == typeof(int))
                return (T)(object)((int)(object)v + 1);
            else if (typeof(T) == typeof(long))
                return (T)(object)((long)(object)v + 1);
            else
                throw new InvalidOperationException(string.Format("Tipo de dado {0} não permite operação ObterValoresDoRange", typeof(T).Name));
        }
    }
}

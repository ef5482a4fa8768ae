/*
 * Adds a KeyValuePair to a Dictionary in one call by splitting it into key and value. Duplicate or
 * null keys fail just as Dictionary.Add does.
 */
using System.Collections.Generic;

namespace Varejo.Core.Extensions
{
    /// <summary>
    /// Métodos de extensão da classe <see cref="Dictionary"/>
    /// </summary>
    public static class DictionaryExtensions
    {
        public static void Add<TKey, TValue>(this Dictionary<TKey, TValue> dicionario, KeyValuePair<TKey, TValue> chaveValor)
        {
            dicionario.Add(chaveValor.Key, chaveValor.Value);
        }
    }
}

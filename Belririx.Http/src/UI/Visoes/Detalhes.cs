/*
 * Multimap from a string key to the list of values added under it, kept in insertion order per
 * key.
 */
using System.Collections.Generic;

namespace Belririx.Http.UI.Visoes
{
    public class Detalhes
    {
        private Dictionary<string, IList<string>> valores = new Dictionary<string, IList<string>>();
        
        /// <summary>
        /// A repeated key appends to that key's list instead of replacing it.
        /// </summary>
        public void Adicionar(string chave, string valor)
        {
            if (valores.ContainsKey(chave))
            {
                valores[chave].Add(valor);
                return ;
            }
            valores.Add(chave, new List<string>{valor});
        }

        /// <summary>
        /// Counts distinct keys, not values.
        /// </summary>
        public int Count
        {
            get { return valores.Count; }
        }

        public Dictionary<string, IList<string>> Mensagens
        {
            // Copies the dictionary, but the inner lists are the same objects, so changes to them
            // show up here.
            get { return new Dictionary<string, IList<string>>(valores); }
        }
    }
}

/*
 * Wraps a dictionary of named text functions, each taking a template and an entity of type T and
 * returning the transformed template.
 */
using System.Collections.Generic;

namespace Belririx.Core.Dominio.Servicos.Textificador
{
    public struct ArmazemDeFuncoes<T>
    {
        public Dictionary<string, Funcoes.Funcao<string, string, T>> Funcoes { get; private set; }

        /// <summary>
        /// this() zero-initializes the struct so the auto-property can be assigned;
        /// default(ArmazemDeFuncoes&lt;T&gt;) leaves Funcoes null.
        /// </summary>
        public ArmazemDeFuncoes(Dictionary<string, Funcoes.Funcao<string, string, T>> funcoes) : this()
        {
            Funcoes = funcoes;
        }
    }
}

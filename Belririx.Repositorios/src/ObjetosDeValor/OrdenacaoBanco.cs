/*
 * Pairs a property name, given as plain text, with a sort direction. Private setters fix both
 * values once the object is constructed.
 */
using System.Linq.Expressions;

namespace Belririx.Repositorios.ObjetosDeValor
{
    public class OrdenacaoBanco
    {
        /// <summary>
        /// If no direction is given, the order is ascending.
        /// </summary>
        public OrdenacaoBanco(string propriedade)
        {
            Propriedade = propriedade;
            Ascendente = true;
        }

        public OrdenacaoBanco(string propriedade, bool ascendente)
        {
            Propriedade = propriedade;
            Ascendente = ascendente;
        }

        public string Propriedade { get; private set;}

        public bool Ascendente { get; private set; }
    }
}

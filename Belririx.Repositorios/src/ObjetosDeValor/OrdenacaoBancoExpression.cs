/*
 * Pairs a lambda that selects a member of T with a sort direction, so the sorted member is written
 * as typed code rather than as a name in text.
 */
using System;
using System.Linq.Expressions;

namespace Belririx.Repositorios.ObjetosDeValor
{
    public class OrdenacaoBancoExpression<T>
    {
        /// <summary>
        /// If no direction is given, the order is ascending.
        /// </summary>
        public OrdenacaoBancoExpression(Expression<Func<T, object>> propriedade)
        {
            Propriedade = propriedade;
            Ascendente = true;
        }

        public OrdenacaoBancoExpression(Expression<Func<T, object>> propriedade, bool ascendente)
        {
            Propriedade = propriedade;
            Ascendente = ascendente;
        }

        public Expression<Func<T, object>> Propriedade { get; private set; }

        public bool Ascendente { get; private set; }
    }
}

/*
 * Attribute that carries a Type, set by the constructor; only subclasses can reassign it.
 */
using System;

namespace Belririx.Core.Atributos
{
    public class TipoAttribute : Attribute
    {
        public Type Tipo { get; protected set; }

        public TipoAttribute(Type tipo)
        {
            Tipo = tipo;
        }
    }
}

/*
 * Attribute that carries one arbitrary object, set by the constructor and writable afterwards.
 */
using System;

namespace Belririx.Core.Atributos
{
    public class EnumAnexoAttribute : Attribute
    {
        public object Anexo { get; set; }

        public EnumAnexoAttribute(object anexo)
        {
            Anexo = anexo;
        }
    }
}

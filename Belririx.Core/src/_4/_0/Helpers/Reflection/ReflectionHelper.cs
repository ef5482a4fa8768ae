/*
 * Reads a value from an object graph by a dotted path such as "A.B[2].C" using reflection, then
 * formats it with a culture. ObterPropriedade takes one segment at a time and recurses on the
 * rest, reading either a public property or an IList element. Every failure is caught and returned
 * as null, including a missing property, a null step, a bad index or a null final value.
 */
using System;
using System.Collections;
using Belririx.Core.Constante;

namespace Belririx.Core._4._0.Helpers.Reflection
{
    public static class ReflectionHelper
    {
        public static string ObterPropriedadeComoString(object objeto, string caminho)
        {
            return ObterPropriedadeComoString(objeto, caminho, Constantes.DefaultCulture);
        }

        public static string ObterPropriedadeComoString(object objeto, string caminho, IFormatProvider formatProvider)
        {
            try
            {
                var valor = ObterPropriedade(objeto, caminho);
                // A null value throws here and is caught. Primitives and IFormattable values such
                // as decimal and DateTime use the given culture, strings pass through, and other
                // types return null.
                if (valor.GetType().IsPrimitive) return Convert.ToString(valor, formatProvider);
                var formattable = valor as IFormattable;
                if (formattable != null) return formattable.ToString(null, formatProvider);
                return valor as string;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static object ObterPropriedade(object objeto, string caminho)
        {
            var propriedades = caminho.Split(new[] {'.'}, 2);
            var tipoObjeto = objeto.GetType();
            objeto = EhUmaLista(propriedades[0])
                         ? ObterElementoLista(objeto, propriedades[0], tipoObjeto)
                         : PropriedadeDoObjeto(objeto, propriedades[0], tipoObjeto);
            if (propriedades.Length == 2) objeto = ObterPropriedade(objeto, propriedades[1]);
            return objeto;
        }

        private static object PropriedadeDoObjeto(object objeto, string propriedade, Type type)
        {
            return type.GetProperty(propriedade).GetValue(objeto, new object[0]);
        }

        private static object ObterElementoLista(object objeto, string prop, Type type)
        {
            var divisoes = prop.Split(new[] {'[', ']'}, StringSplitOptions.RemoveEmptyEntries);
            var lista = PropriedadeDoObjeto(objeto, divisoes[0], type);
            // Splitting "B[2]" on the brackets gives "B" and "2", and the property must implement
            // IList.
            return (lista as IList)[int.Parse(divisoes[1])];
        }

        private static bool EhUmaLista(string propriedade)
        {
            return propriedade.Contains("[");
        }
    }
}

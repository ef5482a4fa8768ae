/*
 * Reads attributes attached to enum members through reflection. ObterValorString selects the Value
 * of the member's StringValueAttribute by handing a selector to ObterValorEnum. ObterValorEnum
 * finds the member's field and passes its first attribute of the requested type to that selector.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Belririx.Core.Atributos;

namespace Belririx.Core.Dominio
{
    public static class LeitorAtributosEnum
    {
        public static string ObterValorString(Enum valor)
        {
            // A null enum returns null before any reflection runs.
            if (valor == null)
                return null;
            Funcoes.Funcao<string, StringValueAttribute> func = e => e.Value;
            return ObterValorEnum(valor, func);
        }

        public static TRetorno ObterValorEnum<TRetorno, T>(Enum valor, Funcoes.Funcao<TRetorno, T> func)
        {
            Type type = valor.GetType();
            // The field is looked up by the text valor.ToString() produces, so the value must
            // match one declared member name.
            FieldInfo fieldInfo = type.GetField(valor.ToString());

            var attribs = fieldInfo.GetCustomAttributes(typeof(T), false) as T[];

            if (attribs != null && attribs.Length > 0)
            {
                return func(attribs[0]);
            }
            // When the member has no attribute of type T, an InvalidEnumArgumentException is
            // thrown instead of a default value.
            throw new InvalidEnumArgumentException();
        }
    }
}

/*
 * Reflection helpers on Type. One finds the member of enum T whose TipoAttribute names the given
 * type. The other reads the element name from a type's XmlRoot attribute.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Belririx.Core.Atributos;
using Belririx.Core.Extensions;

namespace Belririx.Core._4._0.Extensions
{
    public static class TypeExtensions
    {
        public static T ObterValorEnum<T>(this Type tipo)
        {
            var valoresEnum = Enum.GetValues(typeof(T));

            foreach (var value in valoresEnum)
            {
                Type tipoEnum;
                try
                {
                    // If this lookup throws InvalidEnumArgumentException for a member, that member
                    // is skipped. If nothing matches, default(T) is returned, which for an enum is
                    // its zero value.
                    tipoEnum = ((Enum)value).ObterValorEnum<TipoAttribute, Type>(x => x.Tipo);
                    if (tipoEnum == tipo)
                        return (T)value;
                }
                catch (InvalidEnumArgumentException)
                {
                }
            }

            return default(T);
        }

        public static string ObterRootElement(this Type tipo)
        {
            var xmlRoot = Attribute.GetCustomAttribute(tipo, typeof(XmlRootAttribute)) as XmlRootAttribute;

            // A type without [XmlRoot] gives an empty string, not null.
            return xmlRoot != null ? xmlRoot.ElementName : string.Empty;
        }
    }
}

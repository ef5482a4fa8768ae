/*
 * Reads metadata attached to enum members: a string value, an XML enum name or an attached object.
 * All three go through ObterValorEnum, which finds the member's field by name and applies a
 * selector to its first attribute of the requested type. The class also turns an enum type into a
 * list of Id/description pairs, and a member into its integer text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Belririx.Core.Atributos;
using System.Xml.Serialization;

namespace Belririx.Core.Extensions
{
    public static class EnumExtensions
    {
        public static string ObterValorString(this Enum valor)
        {
            if (valor == null)
                return null;

            Func<StringValueAttribute, string> funcaoCustomerizada = atributo => atributo.Value;
            return ObterValorEnum(valor, funcaoCustomerizada);
        }

        public static string ObterValorXmlEnum(this Enum valor)
        {
            if (valor == null)
                return null;

            Func<XmlEnumAttribute, string> funcaoCustomerizada = atributo => atributo.Name;
            return ObterValorEnum(valor, funcaoCustomerizada);
        }

        public static T ObterAnexoEnum<T>(this Enum valor)
        {
            if (valor == null)
                return default(T);

            Func<EnumAnexoAttribute, T> funcaoCustomerizada = atributo => (T)atributo.Anexo;
            return ObterValorEnum(valor, funcaoCustomerizada);
        }

        /// <summary>
        /// Precondition: valor must be a single declared member, because its ToString is used as
        /// the field name. A member without an attribute of type T gets
        /// InvalidEnumArgumentException rather than a null result.
        /// </summary>
        public static TRetorno ObterValorEnum<T, TRetorno>(this Enum valor, Func<T, TRetorno> func)
        {
            Type t = valor.GetType();
            var field = t.GetField(valor.ToString());

            var attributes = field.GetCustomAttributes(typeof(T), false) as T[];

            if (attributes != null && attributes.Length > 0)
                return func(attributes[0]);

            throw new InvalidEnumArgumentException();
        }

        /// <summary>
        /// The given member only supplies the enum type. Every member that filtro does not reject
        /// becomes an anonymous { Id, Descricao }, so each included member needs a
        /// StringValueAttribute. Id keeps the underlying numeric type unless tipoConversao is
        /// given.
        /// </summary>
        public static List<object> CriarListaUsandoStringValue(this Enum umEnum, Type tipoConversao = null, Func<Enum, bool> filtro = null)
        {
            List<object> lista = new List<object>();

            Array valores = Enum.GetValues(umEnum.GetType());
            foreach (Enum valor in valores)
            {
                if (filtro != null && !filtro(valor))
                {
                    continue;
                }
                var conversao = (tipoConversao == null) ? Convert.ChangeType(valor, valor.GetTypeCode()) : Convert.ChangeType(valor, tipoConversao);

                var item = new { Id = conversao, Descricao = valor.ObterValorString() };

                lista.Add(item);
            }
            return lista;
        }

        public static string ObterValorIntComoString(this Enum valor)
        {
            // A member whose value is 3 yields "3".
            var valorInt = Convert.ToInt32(valor);
            return valorInt.ToString();
        }
    }
}

/*
 * XPath lookups and typed value reads over LINQ to XML trees whose elements sit in a default
 * namespace. Each path is rewritten so its element steps carry an "ns:" prefix. A new
 * XmlNamespaceManager then binds "ns" either to the default namespace of the document or element
 * or to one the caller passes. The typed readers find the element by path, take its trimmed text,
 * and parse it with the ToInteger, ToBoolean and ToLong string helpers or with TryParse, using a
 * culture that defaults to Constantes.CultureEnUS. Missing elements and unparseable text give
 * null, except in the enum reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Belririx.Core.Constante;
using Belririx.Core.Extensions;

namespace Belririx.Core._4._0.Extensions
{
    public static class XElementExtension
    {
        #region --> ObterXElement <--

        /// <summary>
        /// Binds "ns" to the root element's default namespace, so the document must have a root
        /// element.
        /// </summary>
        public static XElement ObterXElement(this XDocument xDocument, string xPathXElement)
        {
            return xDocument.XPathSelectElement(AjustarPrefixoNamespace(xPathXElement), ObterNamespaceDefault(xDocument));
        }

        /// <summary>
        /// Binds "ns" to the given namespace instead of reading it from the document. This lets
        /// paths target a namespace other than the root's default.
        /// </summary>
        public static XElement ObterXElement(this XDocument xDocument, string xPathXElement, string nameSpace)
        {
            return xDocument.XPathSelectElement(AjustarPrefixoNamespace(xPathXElement), AdicionarNamespace(nameSpace));
        }

        public static IList<XElement> ObterXElements(this XDocument xDocument, string xPathElements)
        {
            // ToList materializes the lazy XPath result; when nothing matches, the result is an
            // empty list.
            return xDocument.XPathSelectElements(AjustarPrefixoNamespace(xPathElements), ObterNamespaceDefault(xDocument)).ToList();
        }

        public static IList<XElement> ObterXElements(this XDocument xDocument, string xPathElements, string nameSpace)
        {
            return xDocument.XPathSelectElements(AjustarPrefixoNamespace(xPathElements), AdicionarNamespace(nameSpace)).ToList();
        }

        /// <summary>
        /// For an element, "ns" is the default namespace in scope at that element, and relative
        /// paths resolve from it.
        /// </summary>
        public static XElement ObterXElement(this XElement xElement, string xPathXElement)
        {
            return xElement.XPathSelectElement(AjustarPrefixoNamespace(xPathXElement), ObterNamespaceDefault(xElement));
        }

        public static IList<XElement> ObterXElements(this XElement xElement, string xPathElements)
        {
            return xElement.XPathSelectElements(AjustarPrefixoNamespace(xPathElements), ObterNamespaceDefault(xElement)).ToList();
        }

        #endregion

        /// <summary>
        /// Método para retorna o valor string do XElement de acordo com o xpath, retorna valor nulo caso o elemento não exista
        /// </summary>
        /// <param name="xElement"></param>
        /// <returns></returns>
        public static string ObterValorString(this XElement xElement)
        {
            // A missing element gives null. Otherwise this returns the concatenated text of the
            // element and all its descendants, trimmed.
            return xElement?.Value.Trim();
        }

        public static string ObterValorString(this XElement xElement, string xPath)
        {
            // When the path matches nothing, ObterXElement returns null, and the null-safe
            // overload passes that null through. When several elements match, the first one is
            // used.
            return xElement.ObterXElement(xPath).ObterValorString();
        }

        public static int? ObterValorInt(this XElement xElement)
        {
            var valor = xElement.ObterValorString();

            // Empty text returns null before parsing. Text that is not an int or is out of range
            // also gives null, so "12a" gives null.
            return !string.IsNullOrEmpty(valor)
                 ? valor.ToInteger()
                 : null;
        }

        public static int? ObterValorInt(this XElement xElement, string xPathElement)
        {
            var xElementEntrada = xElement.ObterXElement(xPathElement);
            return xElementEntrada.ObterValorInt();
        }

        public static bool? ObterValorBool(this XElement xElement)
        {
            var valor = xElement.ObterValorString();

            // Only 1, 0, true and false are accepted, case-insensitively: "True" gives true, while
            // "yes" gives null.
            return !string.IsNullOrEmpty(valor)
                 ? valor.ToBoolean()
                 : null;
        }

        public static bool? ObterValorBool(this XElement xElement, string xPathElement)
        {
            var xElementEntrada = xElement.ObterXElement(xPathElement);
            return xElementEntrada.ObterValorBool();
        }

        public static long? ObterValorLong(this XElement xElement)
        {
            var valor = xElement.ObterValorString();

            // Same flow as ObterValorInt but with long range, so "3000000000" parses here.
            return !string.IsNullOrEmpty(valor)
                ? valor.ToLong()
                : null;
        }

        public static long? ObterValorLong(this XElement xElement, string xPathElement)
        {
            var xElementEntrada = xElement.ObterXElement(xPathElement);
            return xElementEntrada.ObterValorLong();
        }

        public static decimal? ObterValorDecimal(this XElement xElement, System.Globalization.CultureInfo cultureInfo = null)
        {
            var valor = xElement.ObterValorString();

            decimal valorDecimal;
            // NumberStyles.Any allows signs, group separators, currency symbols and exponents.
            // With the en-US default, "1,234.50" gives 1234.50, but "1234,50" reads the comma as a
            // group separator and gives 123450. Null or empty text fails TryParse and returns
            // null.
            if (decimal.TryParse(valor, System.Globalization.NumberStyles.Any, (cultureInfo ?? Constantes.CultureEnUS), out valorDecimal))
                return valorDecimal;

            return null;
        }

        public static decimal? ObterValorDecimal(this XElement xElement, string xPathXElement, System.Globalization.CultureInfo cultureInfo = null)
        {
            var xElementEntrada = xElement.ObterXElement(xPathXElement);
            return xElementEntrada.ObterValorDecimal((cultureInfo ?? Constantes.CultureEnUS));
        }

        public static DateTime? ObterValorDateTime(this XElement xElement, System.Globalization.CultureInfo cultureInfo = null)
        {
            string[] parseFormats = {
                "yyyy-MM-dd", 
                "yyyyMMdd", 
                "dd/MM/yyyy", 
                "dd/MM/yyyy HH:mm:ss",
                "dd-MM-yyyy HH:mm:ss",
                "dd/MM/yyyy HH:mm:sszzz",
	            "dd/MM/yyyy'T'HH:mm:sszzz",
	            "dd/MM/yyyy'T'HH:mm:ss",
	            "dd/MM/yyyyTHH:mm:ss.fff",
	            "dd/MM/yyyyTHH:mm:ss.ffffff",
	            "dd/MM/yyyyTHH:mm:ss.fffffffzzz",
	            "dd/MM/yyyyTHH:mm:ss.ff",
	            "dd/MM/yyyyTHH:mm:ss.f",
	            "dd-MM-yyyy'T'HH:mm:ss",
                "yyyy-MM-dd'T'HH:mm:sszzz",
                "yyyy-MM-dd HH:mm:ss",
                "yyyy-MM-ddzzz",
                "yyyy-MM-ddTHH:mm:ss",
                "yyyy-MM-ddTHH:mm",
                "yyyy-MM-ddTHH:mm:ss.f",
                "yyyy-MM-ddTHH:mm:ss.ff",
                "yyyy-MM-ddTHH:mm:ss.fff",
                "yyyy-MM-ddTHH:mm:ss.ffff",
                "yyyy-MM-ddTHH:mm:ss.fffff",
                "yyyy-MM-ddTHH:mm:ss.ffffff",
                "yyyy-MM-ddTHH:mm:ss.fffzzz",
                "yyyy-MM-ddTHH:mm:ss.ffffffzzz",
                "yyyy-MM-ddTHH:mm:ss.fffffffzzz"
			};

            var valor = xElement.ObterValorString();

            DateTimeOffset valorDateTime;
            // The text must match one of the formats exactly. For formats without zzz,
            // DateTimeStyles.None makes DateTimeOffset assume the local offset.
            if (DateTimeOffset.TryParseExact(valor,
                                             parseFormats,
                                             (cultureInfo ?? Constantes.CultureEnUS),
                                             System.Globalization.DateTimeStyles.None,
                                             out valorDateTime))
            {
                // .DateTime keeps the clock time as written and drops the offset without
                // converting. A value written as 10:00 with offset -03:00 returns 10:00 with
                // DateTimeKind.Unspecified.
                return valorDateTime.DateTime;
            }

            return null;
        }

        public static DateTime? ObterValorDateTime(this XElement xElement, string xPathXElement, System.Globalization.CultureInfo cultureInfo = null)
        {
            var xElementEntrada = xElement.ObterXElement(xPathXElement);
            return xElementEntrada.ObterValorDateTime(cultureInfo ?? Constantes.CultureEnUS);
        }

        public static T? ObterValorEnumDefaultNull<T>(this XElement xElement, string xPathXElement) where T : struct
        {
            var xElementEntrada = xElement.ObterXElement(xPathXElement);
            return xElementEntrada.ObterValorEnumDefaultNull<T>();
        }

        public static T? ObterValorEnumDefaultNull<T>(this XElement xElement) where T : struct
        {
            var valor = xElement.ObterValorString();
            T? enumDefaultNull = null;
            if (string.IsNullOrEmpty(valor)) return enumDefaultNull;

            // Enum.Parse accepts member names (case-sensitive) or numbers, and throws on an
            // unknown name. IsDefined then turns numeric text with no matching member, such as
            // "99", into null.
            var valorEnum = (T)System.Enum.Parse(typeof(T), valor);
            return System.Enum.IsDefined(typeof(T), valorEnum) ? valorEnum : enumDefaultNull;
        }

        public static string ObterValorStringAtributo(this XElement xElement, string nomeAtributo)
        {
            var atributo = xElement.Attribute(nomeAtributo);
            // Null when the attribute is absent; an empty attribute gives an empty string.
            return atributo != null ? atributo.Value : null;
        }

        public static long? ObterValorLongAtributo(this XElement xElement, string nomeAtributo)
        {
            string valor =  ObterValorStringAtributo(xElement, nomeAtributo);
            // Blank or whitespace values give null before parsing, and non-numeric values give
            // null from ToLong.
            return !string.IsNullOrWhiteSpace(valor) ? (long?) valor.ToLong() : null;
        }

        #region --> Métodos Privados <--

        private static string AjustarPrefixoNamespace(string xPathXElement)
        {
            // Every word right after a slash gets the "ns:" prefix, and a relative path also gets
            // "ns:" at its front. For example, "/root/item" becomes "/ns:root/ns:item" and
            // "item/value" becomes "ns:item/ns:value". "/@attr" is left alone because "@" is not a
            // word character.
            string xPathComPrefixo = Regex.Replace(xPathXElement, @"\/(\w+)", "/ns:$1");
            return xPathComPrefixo.StartsWith("/")
                 ? xPathComPrefixo
                 : string.Format("ns:{0}", xPathComPrefixo);
        }

        private static XmlNamespaceManager ObterNamespaceDefault(XDocument xDocument)
        {
            XNamespace namespaceCollada = xDocument.Root.GetDefaultNamespace();
            return AdicionarNamespace(namespaceCollada.NamespaceName);
        }

        private static XmlNamespaceManager ObterNamespaceDefault(XElement xElement)
        {
            XNamespace namespaceDefault = xElement.GetDefaultNamespace();
            return AdicionarNamespace(namespaceDefault.NamespaceName);
        }

        private static XmlNamespaceManager AdicionarNamespace(string namespaceDefault)
        {
            // A new NameTable and manager are created on each call, so no namespace state is
            // shared between lookups.
            var nsManager = new XmlNamespaceManager(new NameTable());
            nsManager.AddNamespace("ns", namespaceDefault);

            return nsManager;
        }

        #endregion
    }
}

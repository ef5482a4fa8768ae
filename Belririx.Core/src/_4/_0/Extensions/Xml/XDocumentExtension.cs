/*
 * Extension methods for LINQ to XML. Conversions turn an XmlDocument or a string into an XDocument
 * and wrap parse failures in XmlInvalidoException. One variant strips namespace declarations and
 * prefixes with regular expressions, so elements can be addressed by local name only. Typed
 * readers locate an element through ObterXElement and pass conversion to XElement extensions, with
 * decimal and date values defaulting to Constantes.CultureEnUS. EscreverValor writes a value and
 * first creates any elements missing along the path.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Belririx.Core.Constante;
using Belririx.Core.Exceptions.BelririxCommons.XML;

namespace Belririx.Core._4._0.Extensions.Xml
{
    public static class XDocumentExtension
    {
        public static XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            // The document is passed on as its OuterXml text, so its whitespace reaches the parser
            // exactly as the XmlDocument serializes it.
            var conteudoXml = xmlDocument.OuterXml;
            return conteudoXml.ToXDocument();
        }
        
        public static XDocument ToXDocument(this string conteudoXml)
        {
            try
            {
                // PreserveWhitespace keeps whitespace-only text nodes instead of discarding them.
                return XDocument.Parse(conteudoXml, LoadOptions.PreserveWhitespace);
            }
            catch (XmlException)
            {
                // Only the XML content goes into the new exception; the parser's message and
                // position are not carried over.
                throw new XmlInvalidoException(conteudoXml);
            }
        }

        public static XDocument ToXDocumentRemoveNamespace(this XmlDocument xmlDocument)
        {
            return xmlDocument.OuterXml.ToXDocumentRemoveNamespace();
        }

        public static XDocument ToXDocumentRemoveNamespace(this string conteudoXml)
        {
            // Removes default and prefixed declarations, whether double- or single-quoted; e.g. <a
            // xmlns="urn:x" xmlns:p='urn:y'> becomes <a  >.
            var conteudoSemNamespace = Regex.Replace(conteudoXml, @"xmlns:?[^=]*=[""][^""]*[""]|(xmlns:?[^=]*=[']{1}[^']*['])", string.Empty);
            // Element prefixes are removed here; attribute prefixes are removed just below.
            var conteudoSemPrefixoAbertura = Regex.Replace(conteudoSemNamespace, @"<\w*:", "<");
            // Example: <b p:id="1"> becomes <b id="1">; the captured whitespace is kept and the
            // prefix before the colon is dropped.
            conteudoSemPrefixoAbertura = Regex.Replace(conteudoSemPrefixoAbertura, @"(\s)[\w.-]+:([\w.-]+\s*=\s*[""'])", "$1$2");
            // Example: </p:b> becomes </b>; the opening-tag pattern did not touch this, since '/'
            // follows '<'.
            var conteudoSemPrefixoFechamento = Regex.Replace(conteudoSemPrefixoAbertura, @"</\w*:", "</");
            return conteudoSemPrefixoFechamento.ToXDocument();
        }

        public static string ObterValorString(this XDocument xDocument, string xPathTag)
        {
            var xElement = xDocument.ObterXElement(xPathTag);
            return xElement.ObterValorString();
        }

        public static string ObterAtributoValorString(this XDocument xDocument, string xPathTag, string attributeName)
        {
            var xElement = xDocument.ObterXElement(xPathTag);
            // A missing element or a missing attribute both give null; a found attribute's value
            // is trimmed.
            if(xElement == null) return null;
            var xAttribute = xElement.Attribute(attributeName);
            return xAttribute != null ? xAttribute.Value.Trim() : null;
        }

        public static int? ObterValorInt(this XDocument xDocument, string xPathTag)
        {
            var xElement = xDocument.ObterXElement(xPathTag);
            return xElement.ObterValorInt();
        }
        
        public static void EscreverValor<TipoValor>(this XDocument xDocument, string xPathTag, TipoValor valor)
        {
            // Missing elements are created even when valor is null; a null value then leaves their
            // text as it was.
            var elemento = ObterOuCriar(xDocument, xPathTag);
            if (valor != null)
                elemento.Value = valor.ToString();
        }

        /// <summary>
        /// When the element is absent, the path is split at its last '/', e.g. "/a/b/c" gives the
        /// name "c" and the parent "/a/b". The parent is found or created recursively first, and
        /// the new element is appended under it. When the parent part is empty or "/", the element
        /// goes under the root, unless its name equals the root's name, which throws
        /// XPathInvalidoException. A missing path must contain '/', because LastIndexOf returns -1
        /// otherwise and Remove(-1) throws ArgumentOutOfRangeException.
        /// </summary>
        private static XElement ObterOuCriar(XDocument xDocument, string xPathTag)
        {
            var elemento = xDocument.ObterXElement(xPathTag);
            if (elemento == null)
            {
                var indexDaUltimaDivisao = xPathTag.LastIndexOf("/");
                var nomeTagEncontrada = xPathTag.Substring(indexDaUltimaDivisao + 1);

                xPathTag = xPathTag.Remove(indexDaUltimaDivisao);
                elemento = xPathTag.Length == 0 || xPathTag == "/"
                               ? (xDocument.Root.Name.LocalName != nomeTagEncontrada
                                    ? xDocument.Root
                                    : LancarXPathInvalidoException(xPathTag, xDocument.ToString()))
                               : ObterOuCriar(xDocument, xPathTag);

                var novaTag = new XElement(nomeTagEncontrada);
                elemento.Add(novaTag);
                return novaTag;
            }
            else
                return elemento;
        }

        /// <summary>
        /// Declared to return XElement so it can stand as a branch of the conditional expression
        /// above, though it always throws.
        /// </summary>
        private static XElement LancarXPathInvalidoException(string xPathTag, string xml)
        {
            throw new XPathInvalidoException(xPathTag, xml);
        }

        public static long? ObterValorLong(this XDocument xDocument, string xPathTag)
        {
            var xElement = xDocument.ObterXElement(xPathTag);
            return xElement.ObterValorLong();
        }

        public static decimal? ObterValorDecimal(this XDocument xDocument, string xPathTag, CultureInfo cultureInfo = null)
        {
            var xElement = xDocument.ObterXElement(xPathTag);
            // Without a culture, en-US rules apply, so '.' is the decimal separator.
            return xElement.ObterValorDecimal(cultureInfo ?? Constantes.CultureEnUS);
        }

        public static DateTime? ObterValorDateTime(this XDocument xDocument, string xPathTag, CultureInfo cultureInfo = null)
        {
            var xElement = xDocument.ObterXElement(xPathTag);
            return xElement.ObterValorDateTime(cultureInfo ?? Constantes.CultureEnUS);
        }


        public static T? ObterValorEnumDefaultNull<T>(this XDocument xDocument, string xPathTag) where T : struct
        {
            var xElement = xDocument.ObterXElement(xPathTag);
            return xElement.ObterValorEnumDefaultNull<T>();
        }


        public static XDocument RemoverAcentos(this XDocument xDocument)
        {
            // ToString() indents the output and leaves out any XML declaration, so the returned
            // document loses the original layout and declaration.
            var xml = xDocument.ToString();
            xml = xml.RemoverAcentos();

            return xml.ToXDocument();
        }

    }
}

/*
 * XPath helpers for System.Xml documents whose elements sit in a default namespace. Every path is
 * rewritten by ObterXPathComPrefixo to put "ns:" on each element step. It is then evaluated with a
 * namespace manager that maps "ns" to the document element's namespace, or for an XmlNode to that
 * node's own namespace. On top of this sit several groups of helpers. Typed readers return null
 * when the node is absent or its text does not parse. Updaters return the document unchanged when
 * the target is missing. ToXmlDocument loads a string with external resolution turned off, and
 * CriarXmlNode appends a child element.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using Belririx.Core.Constante;
using Belririx.Core.Exceptions.BelririxCommons.XML;

namespace Belririx.Core._4._0.Extensions.Xml
{
    public static class XmlDocumentExtension
    {
        public static XmlNode ObterXmlNode(this XmlDocument xmlDocument, string path)
        {
            // The "ns" prefix is bound to the document element's namespace, so the document needs
            // a root element.
            var xmlNode = xmlDocument.SelectSingleNode(path.ObterXPathComPrefixo(), xmlDocument.ObterNamespaceDefault());
            return xmlNode;
        }

        public static XmlNodeList ObterXmlNodes(this XmlDocument xmlDocument, string path)
        {
            return xmlDocument.SelectNodes(path.ObterXPathComPrefixo(), xmlDocument.ObterNamespaceDefault());
        }

        public static string ObterValorString(this XmlDocument xmlDocument, string xPath)
        {
            var xmlNode = xmlDocument.ObterXmlNode(xPath);
            // InnerText joins the text of all descendants, so a node with child elements returns
            // their combined text.
            return xmlNode != null ? xmlNode.InnerText : null;
        }

        public static long? ObterValorLong(this XmlDocument xmlDocument, string xPath)
        {
            var valorString = xmlDocument.ObterValorString(xPath);
            return valorString.ToLong();
        }

        public static decimal? ObterValorDecimal(this XmlDocument xmlDocument, string xPath, CultureInfo cultureInfo = null)
        {
            var valorString = xmlDocument.ObterValorString(xPath);
            // NumberStyles.Any accepts group separators, currency symbols and exponents; under
            // en-US "1,234.50" gives 1234.50, and "1,5" gives 15 because the comma is read as a
            // group separator. A null or unparseable string gives null.
            if (decimal.TryParse(valorString, NumberStyles.Any, cultureInfo ?? Constantes.CultureEnUS, out var decimalRetorno))
                return decimalRetorno;
            else
                return null;
        }

        public static int? ObterValorInt(this XmlDocument xmlDocument, string xPath)
        {
            var valorString = xmlDocument.ObterValorString(xPath);
            return valorString.ToInteger();
        }

        public static string ObterValorString(this XmlNode xmlNode, string xPath)
        {
            var xmlNodeBuscado = xmlNode.ObterXmlNode(xPath);
            return xmlNodeBuscado != null ? xmlNodeBuscado.InnerText : null;
        }

        public static int? ObterValorInt(this XmlNode xmlNode, string xPath)
        {
            var valorString = xmlNode.ObterValorString(xPath);
            // int.TryParse uses the current culture and integer style; a missing node gives a null
            // string, which fails to parse and yields null.
            return int.TryParse(valorString, out var intRetorno) ? intRetorno : (int?) null;
        }

        public static long? ObterValorLong(this XmlNode xmlNode, string xPath)
        {
            var valorString = xmlNode.ObterValorString(xPath);
            return long.TryParse(valorString, out var longRetorno) ? longRetorno : (long?)null;
        }

        public static T? ObterValorEnum<T>(this XmlNode xmlNode, string xPath) where T : struct
        {
            var tagEncontrada = xmlNode.ObterXmlNode(xPath);
            // Enum.TryParse is case-sensitive and also accepts numeric text, so "5" becomes (T)5
            // even when no member has that value.
            return tagEncontrada == null || !Enum.TryParse(tagEncontrada.InnerText, out T valor) ? null : (T?) valor;
        }

        public static decimal? ObterValorDecimal(this XmlNode xmlNode, string xPath, CultureInfo cultureInfo = null)
        {
            var valorString = xmlNode.ObterValorString(xPath);
            if (decimal.TryParse(valorString, NumberStyles.Any, cultureInfo ?? Constantes.CultureEnUS, out var decimalRetorno))
                return decimalRetorno;
            else
                return null;
        }

        public static XmlNode ObterXmlNode(this XmlNode xmlNode, string xPath)
        {
            // The child steps are resolved in this node's own namespace, so children in a
            // different namespace from the node are not matched.
            var tagEncontrada = xmlNode.SelectSingleNode(xPath.ObterXPathComPrefixo(), xmlNode.ObterNamespaceDefault());
            return tagEncontrada;
        }

        public static XmlNodeList ObterXmlNodes(this XmlNode xmlNode, string path)
        {
            return xmlNode.SelectNodes(path.ObterXPathComPrefixo(), xmlNode.ObterNamespaceDefault());
        }

        public static XmlDocument AtualizarValorTag(this XmlDocument xmlDocument, string xPath, string novoValorTag)
        {
            var nodeEncontradoPeloXpath = xmlDocument.ObterXmlNode(xPath);
            // A missing node leaves the document as it was; the same instance is returned either
            // way, so calls can be chained.
            if (nodeEncontradoPeloXpath == null) return xmlDocument;
            // Setting InnerText replaces all of the node's children with a single text node.
            nodeEncontradoPeloXpath.InnerText = novoValorTag;
            return xmlDocument;
        }

        public static XmlDocument AtualizarValorAtributo(this XmlDocument xmlDocument, string xPath, string nomeAtributo, string novoValorAtributo)
        {
            var nodeEncontradoPeloXpath = xmlDocument.ObterXmlNode(xPath);

            if (nodeEncontradoPeloXpath == null) return xmlDocument;
            // A missing attribute is not created; the document is returned unchanged.
            if (nodeEncontradoPeloXpath.Attributes[nomeAtributo] == null) return xmlDocument;

            nodeEncontradoPeloXpath.Attributes[nomeAtributo].InnerText = novoValorAtributo;
            return xmlDocument;
        }

        private static XmlNamespaceManager ObterNamespaceDefault(this XmlDocument xmlDocument)
        {
            var nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
            nsmgr.AddNamespace("ns", xmlDocument.DocumentElement.NamespaceURI);
            return nsmgr;
        }

        private static XmlNamespaceManager ObterNamespaceDefault(this XmlNode xmlNode)
        {
            var nsmgr = new XmlNamespaceManager(new NameTable());
            // Only the node's namespace is mapped; prefixes declared elsewhere in the document are
            // not known to this manager.
            nsmgr.AddNamespace("ns", xmlNode.NamespaceURI);
            return nsmgr;
        }

        private static string ObterXPathComPrefixo(this string xPathXElement)
        {
            // Every '/' followed by word characters gets the prefix. Steps after '@' or inside
            // predicates are not changed. For example, "a/b/@id" becomes "a/ns:b/@id", and then
            // "ns:a/ns:b/@id" below.
            var xPathSemAsBarras = Regex.Replace(xPathXElement, @"\/(\w+)", "/ns:$1");
            // Relative paths get "ns:" on their first step; absolute paths already start with
            // "/ns:", e.g. "/NFe/infNFe" gives "/ns:NFe/ns:infNFe".
            return xPathSemAsBarras.StartsWith("/") ? xPathSemAsBarras : string.Format("ns:{0}", xPathSemAsBarras);
        }

        public static XmlDocument ToXmlDocument(this string conteudoXml)
        {
            try
            {
                // XmlResolver null stops DTDs and external entities from being fetched while
                // loading.
                var xmlDoc = new XmlDocument { XmlResolver = null };
                xmlDoc.LoadXml(conteudoXml);
                return xmlDoc;
            }
            catch (XmlException)
            {
                throw new XmlInvalidoException(conteudoXml);
            }
        }

        public static string ObterValorStringAtributo(this XmlDocument xmlDocument, string path, string nomeAtributo)
        {
            // Example: path "/NFe/infNFe" and attribute "versao" build "/NFe/infNFe/@versao"; the
            // attribute step stays unprefixed, so it matches attributes that have no namespace.
            return xmlDocument.ObterValorString(string.Format("{0}/@{1}", path, nomeAtributo));
        }

        public static string ObterValorStringAtributo(this XmlNode xmlNode, string path, string nomeAtributo)
        {
            return xmlNode.ObterValorString(string.Format("{0}/@{1}", path, nomeAtributo));
        }

        public static XmlNode CriarXmlNode(this XmlNode xmlNode, string nome, object valor = null)
        {
            // CreateElement with only a name puts the element in no namespace. Under a parent in a
            // default namespace it serializes with xmlns="", and the "ns:" lookups above do not
            // find it.
            var element = xmlNode.OwnerDocument.CreateElement(nome);
            if(valor != null)
                element.InnerText = valor.ToString();
            xmlNode.AppendChild(element);

            return element;
        }
    }
}

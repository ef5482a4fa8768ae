/*
 * Rebuilds an XML document from its reader events without namespace information, and escapes loose
 * text in XML strings. Normalizar reads the trimmed InnerXml and replays it into a new document:
 * start tags become elements by local name, attributes without a namespace are copied, any other
 * node inside an element (text, whitespace, CDATA or comment) becomes a text node holding its
 * value, and an end tag closes the current element. A stack field holds the open elements, with
 * null at the bottom meaning no root yet. AplicarEscapeConteudoXml escapes a string with
 * AplicarEscapeConteudoString before loading it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using System.Web;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class NormalizadorXml : INormalizadorXml
    {
        /// <summary>
        /// Open elements during Normalizar; the top is the parent for each new node.
        /// </summary>
        private readonly Stack<XmlNode> stackOfNodes = new Stack<XmlNode>();

        public XmlDocument Normalizar(XmlDocument xml)
        {
            XmlDeclaration declaration = null;

            XmlDocument xmlDoc = new XmlDocument();

            StringReader stReader = new StringReader(xml.InnerXml.Trim());
            XmlReader xr = XmlReader.Create(stReader);
            XmlNode node = null;
            // The null sentinel sends the first start tag to the document itself and makes the
            // Peek check skip anything read before the root opens or after it closes.
            stackOfNodes.Push(node);

            while (xr.Read())
            {
                if (xr.NodeType == XmlNodeType.XmlDeclaration)
                    declaration = ObterXmlDeclaration(xr, xmlDoc);
                else if (xr.IsStartElement())
                    InserirStartTag(xr, xmlDoc);
                else if (xr.NodeType == XmlNodeType.EndElement)
                    EncerrarTag();
                else if (stackOfNodes.Peek() != null)
                {
                    InserirConteudo(xr.Value, xmlDoc);
                }

                // For an empty element such as <a/> the reader produces no EndElement, so the
                // element just pushed by InserirStartTag is popped here.
                if (xr.IsEmptyElement)
                {
                    EncerrarTag();
                }
            }

            // The declaration is placed before the root wherever it was read.
            if (declaration != null)
                xmlDoc.InsertBefore(declaration, xmlDoc.DocumentElement);

            

            return xmlDoc;
        }

        private void EncerrarTag()
        {
            stackOfNodes.Pop();
        }

        private void InserirConteudo(string conteudo, XmlDocument xmlDocument)
        {
            XmlText element = xmlDocument.CreateTextNode(conteudo);
            XmlNode lastNode = stackOfNodes.Peek();
            lastNode.AppendChild(element);
        }

        private void InserirStartTag(XmlReader xr, XmlDocument xmlDocument)
        {
            // Only the local name is kept, so prefix and namespace are dropped, e.g. <ns:a>
            // becomes <a>.
            XmlElement element = xmlDocument.CreateElement(xr.LocalName);
            XmlNode lastNode = stackOfNodes.Peek();

            if (lastNode == null)
            {
                lastNode = xmlDocument.AppendChild(element);
                stackOfNodes.Push(lastNode);
            }
            else
            {
                XmlNode node = lastNode.AppendChild(element);
                stackOfNodes.Push(node);
            }


            if (xr.HasAttributes)
            {
                // Attributes in any namespace, including xmlns declarations, are skipped.
                while (xr.MoveToNextAttribute())
                    if (String.IsNullOrEmpty(xr.NamespaceURI))
                    {
                        XmlAttribute attribute = xmlDocument.CreateAttribute(xr.LocalName);
                        attribute.Value = xr.Value;
                        element.SetAttributeNode(attribute);
                    }
                // Returning to the element makes IsEmptyElement in Normalizar describe the
                // element, not the last attribute read.
                xr.MoveToElement();
            }
        }

        private XmlDeclaration ObterXmlDeclaration(XmlReader xr, XmlDocument xmlDocument)
        {
            XmlDeclaration xd;
            string quotaChar = new String(xr.QuoteChar, 1);
            // The declaration's value is split on spaces, and each piece found is then split on
            // '=' with quotes removed, e.g. version="1.0" gives "version" and "\"1.0\"", then 1.0.
            string[] versionTags = xr.Value.Split(' ');
            // The prefix match ignores case.
            string xmlVersion = Array.Find(versionTags, s => s.StartsWith("version", true, CultureInfo.CurrentCulture));
            string xmlEncode = Array.Find(versionTags, s => s.StartsWith("encoding", true, CultureInfo.CurrentCulture));
            string xmlStandalone = Array.Find(versionTags, s => s.StartsWith("standalone", true, CultureInfo.CurrentCulture));


            if (!string.IsNullOrEmpty(xmlVersion))
            {
                xmlVersion = xmlVersion.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries)[1];
                xmlVersion = xmlVersion.Replace(quotaChar, "");
            }


            if (!string.IsNullOrEmpty(xmlEncode))
            {
                xmlEncode = xmlEncode.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries)[1];
                xmlEncode = xmlEncode.Replace(quotaChar, "");
            }


            if (!string.IsNullOrEmpty(xmlStandalone))
            {
                xmlStandalone = xmlStandalone.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries)[1];
                xmlStandalone = xmlStandalone.Replace(quotaChar, "");
            }


            // Pieces missing from the declaration stay null when passed here.
            xd = xmlDocument.CreateXmlDeclaration(xmlVersion, xmlEncode, xmlStandalone);
            return xd;
        }

        public XmlDocument AplicarEscapeConteudoXml(string xml)
        {
            try
            {
                XmlDocument documentoComEscape = new XmlDocument()
                    {
                        PreserveWhitespace = true, //Utilizado para nao identar o XML que foi enviado no valor original do XML
                        XmlResolver = null
                    }; 
                
                var xmlComEscape = AplicarEscapeConteudoString(xml);
                documentoComEscape.LoadXml(xmlComEscape);

                return documentoComEscape;
            }
            catch (XmlException)
            {
                // The new exception's message holds both the input and its escaped form, which is
                // recomputed here.
                throw new XmlException(string.Format("Erro ao carregar xml {0}; Xml com escape {1}", xml, AplicarEscapeConteudoString(xml)));
            }
        }

        /// <summary>
        /// An '&amp;' that starts a named, decimal or hex reference such as &amp;lt;, &amp;#233; or
        /// &amp;#x41; is not matched by the pattern and stays unchanged.
        /// </summary>
        public string AplicarEscapeConteudoString(string xml)
        {
            // Every character except '<', '>', '"' and '\'' goes through HtmlEncode, so markup stays
            // and, e.g., a '&' that does not start an entity reference becomes "&amp;".
            return Regex.Replace(xml, @"&(?![a-zA-Z][a-zA-Z0-9]*;|#[0-9]+;|#x[0-9a-fA-F]+;)|[^<>""'&]",
                m => HttpUtility.HtmlEncode(m.Value));
        }
    }
}

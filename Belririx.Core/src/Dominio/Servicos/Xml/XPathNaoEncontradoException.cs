/*
 * Exception that carries an XPath string and an XmlNode for handlers to inspect. It sets no
 * message, so Message is the default one from Exception.
 */
using System;
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class XPathNaoEncontradoException: Exception
    {
        public string XPath { get; private set; }

        public XmlNode XmlData { get; private set; }

        public XPathNaoEncontradoException(string xpath, XmlNode xml)
        {
            XPath = xpath;
            XmlData = xml;
        }
    }
}

/*
 * Runs XPath queries over XML nodes with one namespace bound to an alias. Instance methods query
 * the node and namespace given to the constructor under the "xs" alias, so their expressions must
 * write qualified names as xs:name; static overloads take node, alias and namespace directly. All
 * paths end in ObterXmlNodesPorXPath: the single-node forms take the first match and throw
 * XPathNaoEncontradoException when nothing matches, and the string forms return that node's
 * InnerText.
 */
using System.Xml;
using System.Xml.XPath;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class ConsultadorXmlPorXPath
    {
        private readonly string ns;
        private readonly XmlNode dados;
        private const string SefazDefaultNS = "xs";

        public ConsultadorXmlPorXPath(string ns, XmlNode dados)
        {
            this.ns = ns;
            this.dados = dados;
        }

        public string ObterUmPorXPath(string xPath)
        {
            return ObterUmPorXPath(dados, xPath, SefazDefaultNS, ns);
        }

        public XmlNode ObterUmXmlNodePorXPath(string xPath)
        {
            return ObterUmXmlNodePorXPath(dados, xPath, SefazDefaultNS, ns);
        }

        public XmlNodeList ObterXmlNodesPorXPath(string xPath)
        {
            return ObterXmlNodesPorXPath(dados, xPath, SefazDefaultNS, ns);
        }

        public static string ObterUmPorXPathDefaultSefaz(XmlNode xmlParaConsulta, string xPath)
        {
            return ObterUmPorXPath(xmlParaConsulta, xPath, SefazDefaultNS);
        }

        public static string ObterUmPorXPath(XmlNode xmlParaConsulta, string xPath, string nsAlias)
        {
            // The namespace defaults to the queried node's own namespace URI, e.g. a node in
            // namespace X queried with "xs:infNFe" finds children in X.
            return ObterUmPorXPath(xmlParaConsulta, xPath, nsAlias, xmlParaConsulta.NamespaceURI);
        }

        public static string ObterUmPorXPath(XmlNode xmlParaConsulta, string xPath, string nsAlias, string ns)
        {
            return ObterUmXmlNodePorXPath(xmlParaConsulta, xPath, nsAlias, ns).InnerText;
        }

        public static XmlNode ObterUmXmlNodePorXPath(XmlNode xmlParaConsulta, string xPath, string nsAlias, string ns)
        {
            var resultado = ObterXmlNodesPorXPath(xmlParaConsulta, xPath, nsAlias, ns);
            // An empty result throws an exception carrying the expression and the queried node
            // rather than returning null.
            if (resultado != null && resultado.Count > 0)
            {
                return resultado[0];
            }
            throw new XPathNaoEncontradoException(xPath, xmlParaConsulta);
        }

        public static XmlNodeList ObterXmlNodesPorXPath(XmlNode xmlParaConsulta, string xPath, string nsAlias, string ns)
        {
            XPathNavigator osNavigator = xmlParaConsulta.CreateNavigator();
            // Only nsAlias is registered, so any other prefix in xPath cannot be resolved and
            // SelectNodes throws.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(osNavigator.NameTable);

            nsmgr.AddNamespace(nsAlias, ns);

            return xmlParaConsulta.SelectNodes(xPath, nsmgr);
        }
    }
}

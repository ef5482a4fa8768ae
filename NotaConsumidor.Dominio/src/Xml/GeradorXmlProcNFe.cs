/*
 * Wraps a serialized invoice and its authorization reply in one nfeProc document. The NFe element
 * comes first, then the first protNFe found in the reply, both copied into the new document.
 */
using Belririx.Core.Dominio.Servicos.Xml;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using System.Xml;

namespace NotaConsumidor.Dominio.Xml
{
    public class GeradorXmlProcNFe
    {
        private readonly ISerializador serializador;

        public GeradorXmlProcNFe(ISerializador serializador)
        {
            this.serializador = serializador;
        }

        public XmlDocument Gerar(TNFev2 nfce, XmlDocument xmlProtNFe)
        {
            XmlDocument xmlTNFev2 = this.serializador.SerializarXml<TNFev2>(nfce, "http://www.portalfiscal.inf.br/nfe");

            XmlDocument xmlRetorno = new XmlDocument();
            xmlRetorno.LoadXml(string.Format("<nfeProc versao='{0}' xmlns=\"http://www.portalfiscal.inf.br/nfe\"></nfeProc>", nfce.infNFe.versao));
            XmlNodeList nfeProc = xmlRetorno.GetElementsByTagName("nfeProc", "http://www.portalfiscal.inf.br/nfe");

            XmlNodeList node = xmlTNFev2.GetElementsByTagName("NFe", "http://www.portalfiscal.inf.br/nfe");
            // ImportNode with a deep copy is required because a node from another XmlDocument
            // cannot be appended directly.
            nfeProc.Item(0).AppendChild(xmlRetorno.ImportNode(node.Item(0), true));

            // Searched by plain name, without the namespace filter used for NFe.
            node = xmlProtNFe.GetElementsByTagName("protNFe");
            nfeProc.Item(0).AppendChild(xmlRetorno.ImportNode(node.Item(0), true));

            return xmlRetorno;
        }
    }
}

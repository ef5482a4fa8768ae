/*
 * Extracts the SEFAZ answer from a SOAP result node. When the node is nfeResultMsg itself, its
 * first element child is taken and text and whitespace are skipped; any other node is used as it
 * is.
 */
using System.Xml;

namespace NotaConsumidor.ComunicacaoSefaz
{
    internal static class ConteudoResultMsg
    {
        /// <summary>
        /// The SEFAZ answer (retEnviNFe, retConsSitNFe...) as its own document, taken from inside
        /// nfeResultMsg.
        /// </summary>
        internal static XmlDocument Obter(XmlNode nfeResultMsg)
        {
            var conteudo = nfeResultMsg;
            if (conteudo.LocalName == "nfeResultMsg")
            {
                conteudo = null;
                foreach (XmlNode filho in nfeResultMsg.ChildNodes)
                {
                    if (filho.NodeType == XmlNodeType.Element)
                    {
                        conteudo = filho;
                        break;
                    }
                }
            }

            var documento = new XmlDocument();
            // Reloading OuterXml gives a new document whose DocumentElement is the answer root,
            // with no tie to the SOAP response.
            documento.LoadXml(conteudo.OuterXml);
            return documento;
        }
    }
}

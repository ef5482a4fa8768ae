/*
 * Holds the namespace string that the XML serialization attributes of the document types use.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.Helpers
{
    public class XmlHelper
    {
        public const string NameSpace = "http://www.portalfiscal.inf.br/nfe";
    }
}

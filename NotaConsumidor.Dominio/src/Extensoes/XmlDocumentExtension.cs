/*
 * Returns a new document loaded from the source's OuterXml, after encoding it with the platform
 * default encoding and decoding those bytes as UTF-8.
 */
using System.Text;
using System.Xml;

namespace NotaConsumidor.Dominio.Extensoes
{
    public static class XmlDocumentExtension
    {
        public static XmlDocument ConverterParaUTF8(this XmlDocument xml)
        {
            var textoIso = Encoding.Default.GetBytes(xml.OuterXml);
            var xmlConvertido = new XmlDocument();
            xmlConvertido.LoadXml(Encoding.UTF8.GetString(textoIso));
            return xmlConvertido;
        }
    }
}

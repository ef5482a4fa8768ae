/*
 * Adds a Validar overload that takes a second XmlDocument alongside the first.
 */
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface IValidadorDigitoValidadorXml : IValidadorXmlDocumentoFiscal
    {
        bool Validar(XmlDocument documentoXml, XmlDocument documentoProtXml);
    }
}

/*
 * Declares normalizing an XmlDocument and escaping XML text, returned as XmlDocument or as string.
 */
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface INormalizadorXml
    {
        XmlDocument Normalizar(XmlDocument xml);
        XmlDocument AplicarEscapeConteudoXml(string xml);
        string AplicarEscapeConteudoString(string xml);
    }
}

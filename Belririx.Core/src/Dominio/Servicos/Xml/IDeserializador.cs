/*
 * Turns XML from a string, file path or XmlDocument into T, into an object of a runtime Type, or
 * into a tagged element. Each overload except ExtrairObjetoDoXml takes a namespace that defaults
 * to null.
 */
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface IDeserializador
    {
        T DeserializarString<T>(string conteudoXml, string nameSpace= null);
        T DeserializarXml<T>(string caminhoXml, string nameSpace = null);
        T DeserializarXml<T>(XmlDocument xmlDocument, string nameSpace = null);
        T DeserializarElemento<T>(XmlDocument xmlDocument, string tag, string nameSpace = null) where T : class;
        object DeserializarXml(System.Type type, XmlDocument xmlDocument, string nameSpace = null);

        T ExtrairObjetoDoXml<T>(XmlDocument xml) where T : class;
    }
}

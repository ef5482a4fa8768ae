/*
 * Declares serializing T under a namespace to a string or an XmlDocument, optionally with explicit
 * XmlSerializerNamespaces, and adding a class-typed object to an existing XmlDocument.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface ISerializador
    {
        string SerializarString<T>(T objectSerializer, string ns);
        string SerializarString<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace);
        XmlDocument SerializarXml<T>(T objectSerializer, string ns);
        XmlDocument SerializarXml<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace);

        void AdicionarObjetoAoXml<T>(T objeto, XmlDocument xmlDocument)where T: class;
    }
}

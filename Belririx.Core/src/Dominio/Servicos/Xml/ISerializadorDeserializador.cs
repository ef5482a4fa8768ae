/*
 * Declares the object-to-XML contract on its own: serialization to a string or to an XmlDocument,
 * with or without explicit namespace prefixes. The deserialization members have the same
 * signatures as in IGerenciadorXml.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface ISerializadorDeserializador
    {
        string SerializarString<T>(T objectSerializer, string ns);
        string SerializarString<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace);
        XmlDocument SerializarXml<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace);
        /// <summary>
        /// Returns nothing, so its whole effect lies in what it does to the given document.
        /// </summary>
        void AdicionarObjetoAoXml<T>(T objeto, XmlDocument xmlDocument) where T : class;
        XmlDocument SerializarXml<T>(T objectSerializer, string ns);
        T DeserializarString<T>(string conteudoXml, string nameSpace = null);
        T DeserializarXml<T>(string caminhoXml, string nameSpace = null);
        T DeserializarXml<T>(XmlDocument xmlDocument, string nameSpace = null);
        T DeserializarElemento<T>(XmlDocument xmlDocument, string tag, string nameSpace = null) where T : class;
        object DeserializarXml(Type type, XmlDocument xmlDocument, string nameSpace = null);
        T ExtrairObjetoDoXml<T>(XmlDocument xml) where T : class;
    }
}

/*
 * Puts a serializer and a deserializer behind one interface. Every method forwards its arguments
 * unchanged to the matching method of the ISerializador or IDeserializador given to the
 * constructor and returns that result, so defaults, null handling and exceptions are those of the
 * wrapped objects.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class SerializadorDeserializador : ISerializadorDeserializador
    {
        private readonly ISerializador serializador;
        private readonly IDeserializador deserializador;
        /// <summary>
        /// Serialization calls go to serializador and deserialization calls to deserializador;
        /// neither is checked here.
        /// </summary>
        public SerializadorDeserializador(ISerializador serializador, IDeserializador deserializador)
        {
            this.serializador = serializador;
            this.deserializador = deserializador;
        }

        /// <summary>
        /// With only ns given, the wrapped serializer builds the namespace list itself.
        /// </summary>
        public string SerializarString<T>(T objectSerializer, string ns)
        {
            return serializador.SerializarString(objectSerializer, ns);
        }

        public string SerializarString<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace)
        {
            return serializador.SerializarString(objectSerializer, ns, serializerNameSpace);
        }

        public XmlDocument SerializarXml<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace)
        {
            return serializador.SerializarXml(objectSerializer, ns, serializerNameSpace);
        }

        /// <summary>
        /// The wrapped serializer decides what a null object or document does.
        /// </summary>
        public void AdicionarObjetoAoXml<T>(T objeto, XmlDocument xmlDocument)
            where T : class
        {
            serializador.AdicionarObjetoAoXml(objeto, xmlDocument);
        }

        public XmlDocument SerializarXml<T>(T objectSerializer, string ns)
        {
            return serializador.SerializarXml(objectSerializer, ns);
        }
        
        /// <summary>
        /// A null nameSpace reaches the deserializer as null, which there keeps the type's own
        /// mapping.
        /// </summary>
        public T DeserializarString<T>(string conteudoXml, string nameSpace = null)
        {
            return deserializador.DeserializarString<T>(conteudoXml, nameSpace);
        }

        public T DeserializarXml<T>(string caminhoXml, string nameSpace= null)
        {
            return deserializador.DeserializarXml<T>(caminhoXml, nameSpace);
        }

        public T DeserializarXml<T>(XmlDocument xmlDocument, string nameSpace = null)
        {
            return deserializador.DeserializarXml<T>(xmlDocument, nameSpace);
        }

        public T DeserializarElemento<T>(XmlDocument xmlDocument, string tag, string nameSpace = null)
            where T : class
        {
            return deserializador.DeserializarElemento<T>(xmlDocument, tag, nameSpace);
        }

        /// <summary>
        /// The non-generic form lets callers pick the target type at run time.
        /// </summary>
        public object DeserializarXml(Type type, XmlDocument xmlDocument, string nameSpace = null)
        {
            return deserializador.DeserializarXml(type, xmlDocument, nameSpace);
        }

        public T ExtrairObjetoDoXml<T>(XmlDocument xml)
            where T : class
        {
            return deserializador.ExtrairObjetoDoXml<T>(xml);
        }
    }
}

/*
 * Turns XML into objects with XmlSerializer. String, file-path and element inputs are loaded into
 * an XmlDocument, and every path ends in the non-generic DeserializarXml, which reads the document
 * through an XmlNodeReader and wraps any failure in DeserializacaoException naming the type.
 * ExtrairObjetoDoXml picks the first element named after the class and deserializes it in that
 * element's own namespace.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class Deserializador : IDeserializador
    {
        public T DeserializarString<T>(string conteudoXml, string nameSpace = null)
        {
            try
            {
                // With XmlResolver null, external resources referenced by the string are not
                // fetched while parsing.
                var xmlDocument = new XmlDocument { XmlResolver = null };
                xmlDocument.LoadXml(conteudoXml);

                return DeserializarXml<T>(xmlDocument, nameSpace);
            }
            catch (XmlException e)
            {
                // Only parse errors are mapped here; a DeserializacaoException from
                // DeserializarXml passes through unchanged.
                throw new ConteudoParaDeserializacaoInvalidoException(conteudoXml, e.Message);
            }
        }

        public T DeserializarXml<T>(string caminhoXml, string nameSpace= null)
        {
            // The file is loaded with the default resolver, and XmlException or IO errors
            // propagate as they are.
            var xmlDocument = new XmlDocument();
            xmlDocument.Load(caminhoXml);

            return DeserializarXml<T>(xmlDocument, nameSpace);
        }

        public T DeserializarXml<T>(XmlDocument xmlDocument, string nameSpace = null)
        {
            var type = typeof(T);
            return (T)DeserializarXml(type, xmlDocument, nameSpace);
        }

        public T DeserializarElemento<T>(XmlDocument xmlDocument, string tag, string nameSpace = null)
            where T : class
        {
            XmlDocument xml = new XmlDocument();
            // The first element with that qualified name is copied into a fresh document so it
            // becomes the root the serializer expects; with no match the result is null.
            var nodes = xmlDocument.GetElementsByTagName(tag);
            if (nodes.Count > 0)
            {
                var elementNode = xml.ImportNode(nodes[0], true);
                xml.AppendChild(elementNode);
                return DeserializarXml<T>(xml, nameSpace);
            }
            return default(T);
        }

        public object DeserializarXml(Type type, XmlDocument xmlDocument, string nameSpace = null)
        {
            try
            {
                // nameSpace is the default namespace the root must carry; null keeps the type's
                // own mapping.
                XmlSerializer serializer = new XmlSerializer(type, nameSpace);
                using (XmlNodeReader reader = new XmlNodeReader(xmlDocument))
                {
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                throw new DeserializacaoException(type.Name, e);
            }
            
        }

        public T ExtrairObjetoDoXml<T>(XmlDocument xml) 
            where T : class
        {
            string nomeObjetoClasse = typeof(T).Name;

            // The element name must equal the class's simple name, e.g. class Foo reads the first
            // <Foo>; none gives null rather than an exception.
            if (xml.GetElementsByTagName(nomeObjetoClasse).Count == 0)
                return null;

            //xml da nfse eh diferente. por isso o acesso ao indice 0.
            //Essa diferenca consiste em uma tag especifica.
            XmlNode objetoNode = xml.GetElementsByTagName(nomeObjetoClasse)[0];
            // Round-trips through OuterXml and DeserializarString with the element's namespace
            // URI, so parse errors surface as ConteudoParaDeserializacaoInvalidoException.
            return DeserializarString<T>(objetoNode.OuterXml, objetoNode.NamespaceURI);
        }
    }
}

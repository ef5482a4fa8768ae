/*
 * Turns objects into XML strings or documents with XmlSerializer, writing through a
 * StringWriterUTF8 with the writer settings given to the constructor or, by default, UTF-8 without
 * byte order mark, with a declaration and no indentation. The document forms serialize to a string
 * and parse it back. One string overload replaces the root element name through overrides and
 * caches those serializers in a static dictionary shared by all instances; the other builds a new
 * serializer on each call. Failures are logged and rethrown as SerializacaoException.
 * AdicionarObjetoAoXml serializes an object and appends it under the last child of an existing
 * document.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
using Belririx.Core.Exceptions.BelririxCommons;
using log4net;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class Serializador : ISerializador
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly XmlWriterSettings xmlWriterSettings;
        /// <summary>
        /// Keyed by type, root name and namespace; being static and concurrent, it is shared by
        /// every instance and thread.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, string, string>, XmlSerializer> serializadoresComRaiz =
            new ConcurrentDictionary<Tuple<Type, string, string>, XmlSerializer>();
        
        /// <summary>
        /// The given settings are used as they are for every write.
        /// </summary>
        public Serializador(XmlWriterSettings xmlWriterSettings)
        {
            this.xmlWriterSettings = xmlWriterSettings;
        }

        public Serializador()
        {
            xmlWriterSettings = new XmlWriterSettings
            {
                OmitXmlDeclaration = false,
                Indent = false,
                Encoding = new UTF8Encoding(false)
            };
        }

        public XmlDocument SerializarXml<T>(T objectSerializer, string ns)
        {
            var serializerNS = new XmlSerializerNamespaces();
            // Mapping the empty prefix to ns makes ns the default namespace, and because an
            // explicit namespace list is passed, the xsi and xsd declarations are left out.
            serializerNS.Add(string.Empty, ns);

            return this.SerializarXml(objectSerializer, ns, serializerNS);
        }

        public XmlDocument SerializarXml<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace)
        {
            var xml = this.SerializarString(objectSerializer, ns, serializerNameSpace);

            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);

            return xmlDocument;
        }
        
        public string SerializarString<T>(T objectSerializer, string ns)
        {
            var serializerNS = new XmlSerializerNamespaces();
            serializerNS.Add(string.Empty, ns);

            return this.SerializarString(objectSerializer, ns, serializerNS);
        }

        public string SerializarString<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace, string outroEl)
        {
            Type type = null;

            try
            {
                // A null object fails here before type is set, so the log takes the first branch
                // and SerializacaoException receives a null type name.
                type = objectSerializer.GetType();

                // With overrides the serializer is not cached by XmlSerializer, so it is kept
                // here per type, root name and namespace.
                var serializer = serializadoresComRaiz.GetOrAdd(Tuple.Create(type, outroEl, ns), chave =>
                {
                    var root = new XmlAttributes();
                    root.XmlRoot = new XmlRootAttribute(chave.Item2);
                    var attrOverrides = new XmlAttributeOverrides();
                    attrOverrides.Add(chave.Item1, root);
                    // Under concurrent calls this factory may run more than once for a key, but
                    // GetOrAdd keeps a single serializer for it.
                    return new XmlSerializer(chave.Item1, attrOverrides, new Type[] { }, null, chave.Item3);
                });

                var strWriter = new StringWriterUTF8();

                XmlWriter xmlWriter = XmlWriter.Create(strWriter, this.xmlWriterSettings);
                serializer.Serialize(xmlWriter, objectSerializer, serializerNameSpace);

                // Fecha o xmlWriter
                xmlWriter.Close();

                // Closing the writer above flushes its buffered output into strWriter; reading it
                // earlier could return a partial string.
                return strWriter.ToString();
            }
            catch (Exception e)
            {
                if (type == null)
                    logger.Error(string.Format("Houve erro ao reconhecer a classe do objeto a ser serializado. Mensagem de erro: {0}", e));
                else
                    logger.Error(string.Format("Houve erro ao serializar o objeto da classe {0}. Mensagem de erro: {1}", type.Name, e));

                throw new SerializacaoException(e, type != null ? type.Name : null);
            }
        }

        public string SerializarString<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace)
        {
            Type type = null;

            try
            {
                type = objectSerializer.GetType();

                // A new serializer is created on every call, with ns as the default namespace for
                // the root.
                var serializer = new XmlSerializer(type, ns);

                var strWriter = new StringWriterUTF8();

                XmlWriter xmlWriter = XmlWriter.Create(strWriter, this.xmlWriterSettings);
                serializer.Serialize(xmlWriter, objectSerializer, serializerNameSpace);

                // Fecha o xmlWriter
                xmlWriter.Close();

                return strWriter.ToString();
            }
            catch (Exception e)
            {
                if (type == null)
                    logger.Error(string.Format("Houve erro ao reconhecer a classe do objeto a ser serializado. Mensagem de erro: {0}", e));
                else
                    logger.Error(string.Format("Houve erro ao serializar o objeto da classe {0}. Mensagem de erro: {1}", type.Name, e));

                throw new SerializacaoException(e, type != null ? type.Name : null);
            }
        }

        public void AdicionarObjetoAoXml<T>(T objeto, XmlDocument xmlDocument)
            where T : class
        {
            // A null document or a null object makes the call do nothing.
            if(xmlDocument == null)
                return;

            if (objeto == null)
                return;

            //Cria o xml do objeto a ser adicionado
            var ultimoNode = xmlDocument.LastChild ?? xmlDocument;
            // The object is serialized in the namespace of the document's last child, or of the
            // document when it has none, so it fits under that node; the shallow import creates
            // only the root element with its attributes, and its children are then copied in
            // through InnerXml.
            XmlDocument xmlObjetoInterno = this.SerializarXml(objeto, ultimoNode.NamespaceURI);

            //Cria a tag onde será guardado o objeto
            XmlElement objetoNode = (XmlElement)xmlDocument.ImportNode(xmlObjetoInterno.LastChild, false);
            //Vincula a tag ao xml
            ultimoNode.AppendChild(objetoNode);

            //Insere o objeto na tag criada
            objetoNode.InnerXml = xmlObjetoInterno.LastChild.InnerXml;
        }
    }
}

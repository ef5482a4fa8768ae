using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    using System.Reflection;
    using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
    using log4net;

    /// <summary>Classe Serializar.</summary>
    [Obsolete("Utilizar Serializador")]
    public class Serializar : ISerializar
    {
        /// <summary>
        /// Marked obsolete; new code goes through Serializador, which shares these writer defaults.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly XmlWriterSettings xmlWriterSettings;

        /// <summary>Initializes a new instance of the <see cref="Serializar"/> class.</summary>
        /// <param name="xmlWriterSettings">Configurações do writer XML.</param>
        public Serializar(XmlWriterSettings xmlWriterSettings)
        {
            this.xmlWriterSettings = xmlWriterSettings;
        }

        /// <summary>Initializes a new instance of the <see cref="Serializar"/> class.</summary>
        public Serializar()
        {
            // Defaults: XML declaration written, no indentation, UTF-8 without a byte order mark.
            this.xmlWriterSettings = new XmlWriterSettings
                {
                    OmitXmlDeclaration = false,
                    Indent = false,
                    Encoding = new UTF8Encoding(false)
                };
        }

        /// <summary>Serializar XML.</summary>
        /// <param name="objectSerializer">Objeto a ser serializado.</param>
        /// <param name="ns">Namespace.</param>
        /// <param name="serializerNameSpace">Lista de NameSpaces que serão utilizados no serializador.</param>
        /// <typeparam name="T">Tipo do objeto a ser serializado.</typeparam>
        /// <returns>xml serializado.</returns>
        public string SerializarXml<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace)
        {
            Type type = null;

            try
            {
                type = objectSerializer.GetType();

                var serializer = new XmlSerializer(type, ns);

                var strWriter = new StringWriterUTF8();

                XmlWriter xmlWriter = XmlWriter.Create(strWriter, this.xmlWriterSettings);

                serializer.Serialize(xmlWriter, objectSerializer, serializerNameSpace);

                       
                // Fecha o xmlWriter
                xmlWriter.Close();
                
                return strWriter.ToString();
            }
            catch (InvalidOperationException e)
            {
                // type is still null only when GetType failed, which happens for a null object.
                if (type == null)
                    logger.Error(string.Format("Houve erro ao reconhecer a classe do objeto a ser serializado. Mensagem de erro: {0}", e));
                else
                    logger.Error(string.Format("Houve erro ao serializar o objeto da classe {0}. Mensagem de erro: {1}", type.Name, e));

                // Only InvalidOperationException is logged; other exceptions pass through without
                // a log entry.
                throw;
            }
        }

        /// <summary>Serializar XML.</summary>
        /// <param name="objectSerializer">Objeto a ser serializado.</param>
        /// <param name="ns">Namespace.</param>
        /// <typeparam name="T">Tipo do objeto a ser serializado.</typeparam>
        /// <returns>xml serializado.</returns>
        public string SerializarXml<T>(T objectSerializer, string ns)
        {
            var serializerNS = new XmlSerializerNamespaces();

            // An empty prefix makes ns the default namespace, so output is xmlns="..." with no
            // prefixes.
            serializerNS.Add(string.Empty, ns);

            return this.SerializarXml(objectSerializer, ns, serializerNS);
        }
    }
}

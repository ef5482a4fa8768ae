/*
 * Builds one XmlSchemaSet per IPacoteLiberacao and caches it. A subclass supplies the schema
 * sources as StreamReaders. On the first request for a package each source is parsed by
 * CarregarXmlSchema and added to a new set, and later requests return that same set. Any event
 * reported while a schema is read is rethrown as an Exception.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using Belririx.Core._4._0.Dominio.Servicos.PacoteLiberacao;
using Belririx.Core._4._0.Helpers;

namespace Belririx.Core._4._0.Dominio.Repositorios
{
    public abstract class RepositorioSchemas : IRepositorioSchemas
    {
        /// <summary>
        /// Keyed by the package object, so cache hits depend on its Equals and GetHashCode; the
        /// dictionary is also the lock object.
        /// </summary>
        private readonly Dictionary<IPacoteLiberacao, XmlSchemaSet> schemas;
        protected readonly XmlSchemaHelper xmlSchemaHelper;

        protected abstract IList<StreamReader> ObterListStreamSchema(IPacoteLiberacao pacoteLiberacao);

        public RepositorioSchemas(XmlSchemaHelper xmlSchemaHelper)
        {
            schemas = new Dictionary<IPacoteLiberacao, XmlSchemaSet>();
            this.xmlSchemaHelper = xmlSchemaHelper;
        }

        public XmlSchemaSet ObterXMLSchema(IPacoteLiberacao pacoteLiber)
        {
            //ThreadSafe
            lock (schemas)
            {
                // Check, load and insert all run under one lock, so concurrent first calls load a
                // package once while requests for other packages wait. A load that throws caches
                // nothing, and the next call retries.
                if (!schemas.ContainsKey(pacoteLiber))
                    schemas.Add(pacoteLiber, CarregarSchemaSet(pacoteLiber));

                return schemas[pacoteLiber];
            }
        }

        private XmlSchemaSet CarregarSchemaSet(IPacoteLiberacao pacoteLiberacao)
        {
            IList<StreamReader> streams = ObterListStreamSchema(pacoteLiberacao);
            var xmlSchemaSet = new XmlSchemaSet();

            foreach (StreamReader stream in streams)
            {
                XmlSchema xmlSchema = CarregarXmlSchema(stream);
                xmlSchemaSet.Add(xmlSchema);
            }

            return xmlSchemaSet;
        }

        protected virtual XmlSchema CarregarXmlSchema(StreamReader stream)
        {
            // Overridable; the default passes GerarExcecaoErroValidacao as the read callback.
            return XmlSchema.Read(stream, GerarExcecaoErroValidacao);
        }

        private static void GerarExcecaoErroValidacao(object sender, ValidationEventArgs args)
        {
            throw new System.Exception(args.Message);
        }
    }
}

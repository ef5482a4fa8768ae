/*
 * Checks XML documents against an XmlSchemaSet that a subclass supplies for a given
 * IPacoteLiberacao. Both public entry points work the same way. ValidarArquivoXml loads a file
 * through IGerenciadorArquivos, while ValidarXml(XmlDocument) takes a document directly. Either
 * one stores the document in xmlDocument, reads its header version, converts it to a package and
 * then validates. Validation streams a serialized copy through a validating XmlReader and collects
 * each reported message in LstMsg. It returns true only when no message was collected. The
 * document, file content and messages are instance state, so they describe only the most recent
 * call.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Belririx.Core._4._0.Dominio.Repositorios;
using Belririx.Core._4._0.Dominio.Servicos.PacoteLiberacao;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;

namespace Belririx.Core._4._0.Dominio.Servicos.ValidadacaoXmlShema
{
    public abstract class ValidadorXmlSchema
    {
        /// <summary>
        /// Set by ValidarXml(XmlDocument) or by reading a file; the private ValidarXml reads the
        /// version and validates this field.
        /// </summary>
        protected XmlDocument xmlDocument;
        /// <summary>
        /// Filled only when validating from a file; validating an XmlDocument leaves the previous
        /// content in place.
        /// </summary>
        private string conteudoArquivo;

        protected abstract XmlSchemaSet ObterXmlSchemaDocumentosEletronicos(IPacoteLiberacao pacoteLiberacao);

        public virtual List<string> LstMsg { get; private set; }
       

        protected ValidadorXmlSchema(IRepositorioSchemas repositorioSchemas, IGerenciadorArquivos gerenciadorArquivos, IBuscaVersaoCabecalho buscadorVersaoCabecalho, IConversorVersaoParaPacoteLiberacao conversorVersaoParaPacoteLiberacao)
        {
            BuscadorVersaoCabecalho = buscadorVersaoCabecalho;
            ConversorVersaoParaPacoteLiberacao = conversorVersaoParaPacoteLiberacao;
            LstMsg = new List<string>();
            RepositorioSchemas = repositorioSchemas;
            GerenciadorArquivos = gerenciadorArquivos;
        }

        /// <summary>
        /// Leaves every collaborator null, so they must be assigned through the properties before
        /// any validation; otherwise the first use throws NullReferenceException.
        /// </summary>
        protected ValidadorXmlSchema()
        {
            LstMsg = new List<string>();
        }

        public XmlDocument XmlDocument { get { return xmlDocument; } }

        public string ConteudoArquivo { get { return conteudoArquivo; } }

        /// <summary>
        /// Every validation event the reader raises is added to the list, whatever its severity.
        /// </summary>
        protected void GerarMsgValidacao(object sender, ValidationEventArgs args)
        {
           
            LstMsg.Add(args.Message);
        }

        private bool ValidarXml()
        {
            // The header version string is turned into a release package, which selects the schema
            // set.
            var pacoteLiberacao = ConversorVersaoParaPacoteLiberacao.ConverterStringParaPacoteLiberacao(BuscadorVersaoCabecalho.BuscarVersaoCabecalho(xmlDocument));
            return ValidarXml(xmlDocument, pacoteLiberacao);
        }

        /// <summary>
        /// The callers here ignore the returned string. Their call serves to throw an XmlException
        /// before validation when the header tag or its version attribute is missing.
        /// </summary>
        protected string BuscarVersao()
        {
            var versao = BuscadorVersaoCabecalho.BuscarVersaoCabecalho(xmlDocument);
            return versao;
        }

        /// <summary>
        /// DoNotWire tells Castle Windsor not to fill this property by injection; the constructor
        /// or caller sets it.
        /// </summary>
        [Castle.Core.DoNotWire]
        public IRepositorioSchemas RepositorioSchemas { get; set; }

        /// <summary>
        /// Repositório de Arquivos
        /// </summary>
        [Castle.Core.DoNotWire]
        public IGerenciadorArquivos GerenciadorArquivos { get; set; }

        [Castle.Core.DoNotWire]
        public IBuscaVersaoCabecalho BuscadorVersaoCabecalho { get; set; }

        [Castle.Core.DoNotWire]
        public IConversorVersaoParaPacoteLiberacao ConversorVersaoParaPacoteLiberacao { get; set; }


        public virtual bool ValidarXml(XmlDocument xmlDoc, IPacoteLiberacao pacoteLiberacao)
        {
            // Clearing here means the count checked at the end reflects only this document.
            LstMsg.Clear();
            var xss = ObterXmlSchemaDocumentosEletronicos(pacoteLiberacao);

            var settings = new XmlReaderSettings
                               {
                                   Schemas = xss,
                                   ValidationType = ValidationType.Schema
                               };
            // Because a handler is attached, schema errors are reported through the event instead
            // of being thrown as XmlSchemaValidationException.
            settings.ValidationEventHandler +=GerarMsgValidacao;

            var stringWriter = new StringWriter();
            var writer = new XmlTextWriter(stringWriter);
            xmlDoc.WriteTo(writer);

            //Fazendo o loadxml ter as quebras de linha corretamente
            var stringReader = new StringReader(stringWriter.ToString());
            var reader = XmlReader.Create(stringReader, settings);

            var doc = new XmlDocument {PreserveWhitespace = true};
            // Loading pulls the reader through the whole document, which is what raises the
            // validation events. The loaded copy is not used afterwards. Malformed XML still
            // throws XmlException here.
            doc.Load(reader);

            // For example, two schema errors leave two messages, the count is 2 and the result is
            // false.
            return LstMsg.Count == 0;
        }

        public virtual bool ValidarXml(XmlDocument xmlDoc)
        {
            xmlDocument = xmlDoc;
            BuscarVersao();
            return ValidarXml();
        }

             

        public virtual bool ValidarArquivoXml(string caminhoArquivo)
        {
            
            LerArquivo(caminhoArquivo);
            BuscarVersao();
            return ValidarXml();
        }

        private void LerArquivo(string caminhoArquivo)
        {
            conteudoArquivo = GerenciadorArquivos.CarregarXmlEmString(caminhoArquivo);

            // With XmlResolver null, external DTDs and entities are not fetched while loading, and
            // PreserveWhitespace keeps whitespace nodes as they appear in the file.
            xmlDocument = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            xmlDocument.LoadXml(conteudoArquivo);

        }
   
    }
}

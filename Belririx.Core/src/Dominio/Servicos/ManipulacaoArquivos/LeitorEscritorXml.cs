/*
 * Reads and writes XML files through XmlDocument with external resource resolution turned off. XML
 * errors on save are logged before being rethrown. The string and tree variants of saving all
 * funnel into SalvarXml(XmlDocument, string).
 */
using System.IO;
using System.Xml;
using log4net;
using System.Reflection;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class LeitorEscritorXml : ILeitorEscritorXml
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void SalvarXml(string objetoSerializado, string filePath)
        {
            var xmlDocument = new XmlDocument() { XmlResolver = null };
            // Whitespace is not preserved here, unlike in CarregarXml, so insignificant whitespace
            // from the string is dropped before saving.
            xmlDocument.LoadXml(objetoSerializado);
            SalvarXml(xmlDocument, filePath);
        }

        public XmlDocument CarregarXml(string filePath)
        {
            var xmlDocument = new XmlDocument() { PreserveWhitespace = true, XmlResolver = null };
            xmlDocument.Load(filePath);
            return xmlDocument;
        }

        public string CarregarXmlEmString(string caminhoArquivo)
        {
            string xmlConteudo;
            // FileShare.Read allows other readers at the same time, but the open fails if another
            // handle holds write access.
            using (var fileStream = new FileStream(caminhoArquivo, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var reader = new StreamReader(fileStream))
            {
                xmlConteudo = reader.ReadToEnd();
            }
            return xmlConteudo;
        }

        public void SalvarXml(XmlDocument xmlDocument, string filePath)
        {
            try
            {
                xmlDocument.Save(filePath);
            }
            catch (XmlException ex)
            {
                logger.ErrorFormat("Erro ao salvar o xml {0}. Mensagem de erro: {1}", filePath, ex);
                // Only XmlException is logged. The bare throw keeps the original stack, and IO
                // errors pass through unlogged.
                throw;
            }
        }
        
        public string SalvarXmlEmArvore(XmlDocument xmlDocument, string filePath)
        {
            // The date folders use today's date and go under the target's parent, so parent/a.xml
            // becomes parent/YYYY/MM/DD/a.xml.
            var pathArq = new CriadorDiretorio().CriarEmEstruturaArvore(Directory.GetParent(filePath).FullName);
            pathArq = Path.Combine(pathArq, Path.GetFileName(filePath));
            SalvarXml(xmlDocument, pathArq);
            return pathArq;
        }
    }
}

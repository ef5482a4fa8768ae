/*
 * Declares saving XML from a serialized string or an XmlDocument, a string-returning tree save,
 * and loading as XmlDocument or string. The last four match IGerenciadorArquivos signatures.
 */
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface ILeitorEscritorXml
    {
        void SalvarXml(string objetoSerializado, string filePath);
        void SalvarXml(XmlDocument xmlDocument, string filePath);
        string SalvarXmlEmArvore(XmlDocument xmlDocument, string filePath);
        XmlDocument CarregarXml(string filePath);
        string CarregarXmlEmString(string caminhoArquivo);
    }
}

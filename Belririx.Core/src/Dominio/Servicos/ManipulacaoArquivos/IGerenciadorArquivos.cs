/*
 * Broad file-management contract covering saving bytes, text and XML, plain and date-based tree
 * directory creation, in-use checks, move and copy, and loading back as XmlDocument, string or
 * bytes. Most members return a string.
 */
using System;
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface IGerenciadorArquivos
    {
        string Salvar(string caminhoDestino, byte[] conteudo);
        void CriarDiretorioSeNaoExistir(string path);
        string CriarDiretorioEmEstruturaArvore(string diretorioBase);
        string CriarDiretorioEmEstruturaArvore(string diretorioBase, DateTime data);
        bool ArquivoEmUso(string pathArquivo);
        /// <summary>
        /// The tree saves differ only in the node source and the date: only the first XmlDocument
        /// overload takes a DateTime, and the XmlNode form never does.
        /// </summary>
        string SalvarXmlEmArvore(XmlDocument xmlDocument, string diretorioBase, string nomeArquivo, DateTime data);
        string SalvarXmlEmArvore(XmlDocument xmlDocument, string diretorioBase, string nomeArquivo);
        string SalvarXmlEmArvore(XmlNode xmlNode, string diretorioBase, string nomeArquivo);
        void SalvarXml(string objetoSerializado, string filePath);
        void SalvarXml(XmlDocument xmlDocument, string filePath);
        XmlDocument CarregarXml(string filePath);
        string CarregarXmlEmString(string caminhoArquivo);
        string Mover(string origem, string destino);
        string Copiar(string origem, string destino);
        /// <summary>
        /// BuscarDestino and GeraAleatoriedade have the same signatures on IMovedorArquivo.
        /// </summary>
        string BuscarDestino(string destino);
        string GeraAleatoriedade(string destino);
        string CriarArquivo(string conteudo, string destino);
        void RemoverArquivo(string caminhoArquivo);
        byte[] CarregarConteudo(string caminhoArquivo);
    }
}

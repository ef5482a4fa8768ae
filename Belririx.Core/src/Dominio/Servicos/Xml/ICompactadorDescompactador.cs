/*
 * Declares paired compression: text, an XML path, an XmlDocument or bytes go in, byte arrays come
 * out; byte arrays or a compressed file path go back to string, XmlDocument or bytes.
 */
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface ICompactadorDescompactador
    {
        byte[] Compactar(string conteudo);
        byte[] CompactarXml(string caminhoXml);
        byte[] CompactarXml(XmlDocument documentoXml);
        byte[] CompactarArquivo(byte[] conteudo);

        string Descompactar(byte[] dados);
        XmlDocument DescompactarXml(string caminhoArquivoCompactado);
        XmlDocument DescompactarXml(byte[] dados);
        byte[] DescompactarArquivo(byte[] dados);
    }
}

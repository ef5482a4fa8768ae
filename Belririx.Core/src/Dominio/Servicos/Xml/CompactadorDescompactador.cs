/*
 * Compresses text, XML and raw bytes to GZip and back. Text is handled as UTF-8, and XML documents
 * are loaded with whitespace preserved. Every path ends in CompactarArquivo or
 * DescompactarArquivo, and the virtual members let a subclass replace a step for all overloads
 * that call it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class CompactadorDescompactador : ICompactadorDescompactador
    {
        public byte[] CompactarXml(string caminhoXml)
        {
            XmlDocument xmlDocumento = new XmlDocument() { PreserveWhitespace = true };
            xmlDocumento.Load(caminhoXml);

            return CompactarXml(xmlDocumento);
        }

        public byte[] CompactarXml(XmlDocument documentoXml)
        {
            return Compactar(documentoXml.OuterXml);
        }

        public virtual byte[] Compactar(string conteudo)
        {
            return CompactarArquivo(Encoding.UTF8.GetBytes(conteudo));
        }

        public virtual byte[] CompactarArquivo(byte[] conteudo)
        {
            using (MemoryStream memInArquivo = new MemoryStream(conteudo))
            {
                using (MemoryStream memOutArquivo = new MemoryStream())
                {
                    // leaveOpen is true so the output MemoryStream stays usable after the GZip
                    // stream is closed.
                    using (GZipStream zipStreamArquivo = new GZipStream(memOutArquivo, CompressionMode.Compress, true))
                    {
                        byte[] buffer = memInArquivo.ToArray();
                        zipStreamArquivo.Write(buffer, 0, buffer.Length);
                        // Closing writes the last compressed block and the GZip trailer. Reading
                        // memOutArquivo before this would return incomplete data.
                        zipStreamArquivo.Close();

                        return memOutArquivo.ToArray();
                    }
                }
            }
        }

        public XmlDocument DescompactarXml(string caminhoArquivoCompactado)
        {
            return DescompactarXml(File.ReadAllBytes(caminhoArquivoCompactado));
        }

        public XmlDocument DescompactarXml(byte[] dados)
        {
            string xml = Descompactar(dados);
            XmlDocument xmlDocumento = new XmlDocument() { PreserveWhitespace = true };
            // LoadXml throws XmlException when the decompressed text is not well-formed, and that
            // exception is not wrapped.
            xmlDocumento.LoadXml(xml);

            return xmlDocumento;
        }

        public virtual string Descompactar(byte[] dados)
        {
            return Encoding.UTF8.GetString(DescompactarArquivo(dados));
        }

        public virtual byte[] DescompactarArquivo(byte[] dados)
        {
            try
            {
                byte[] bufferTexto = new byte[16384];
                using (MemoryStream memInArquivo = new MemoryStream(dados))
                {
                    using (GZipStream zipStreamArquivo = new GZipStream(memInArquivo, CompressionMode.Decompress))
                    {
                        using (StreamReader readerArquivo = new StreamReader(zipStreamArquivo))
                        {
                            using (MemoryStream outMemStreamArquivo = new MemoryStream())
                            {
                                int count;
                                // Reads through BaseStream, which is the GZipStream itself, in 16
                                // KB chunks, so the StreamReader never decodes the bytes as text.
                                while ((count = readerArquivo.BaseStream.Read(bufferTexto, 0, bufferTexto.Length)) > 0)
                                {
                                    outMemStreamArquivo.Write(bufferTexto, 0, count);
                                }

                                return outMemStreamArquivo.ToArray();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as input that is not GZip data, is rethrown as
                // DescompactarException wrapping the original.
                throw new DescompactarException(ex);
            }
        }
    }
}

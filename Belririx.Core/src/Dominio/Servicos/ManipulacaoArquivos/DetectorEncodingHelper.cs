/*
 * Picks a text encoding for a file or for in-memory content by looking at its leading byte-order
 * mark, then returns a StreamReader that reads that content from the start with that encoding.
 * Both public overloads pass raw bytes to ObterEncodingPorBytes. It tests the UTF-8, little-endian
 * UTF-16 and big-endian UTF-16 signatures in that order and falls back to Encoding.Default when
 * none matches.
 */
using System.IO;
using System.Text;
using Belririx.Core._4._0.Extensions;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public static class DetectorEncodingHelper
    {
        public static StreamReader ObterStreamCorreto(string path)
        {
            byte[] buffer = ObterByte(path);
            Encoding encoding = ObterEncodingPorBytes(buffer);
            // The header bytes came from a separate FileStream that is already closed, so the
            // reader opens the file again from its first byte.
            return new StreamReader(path, encoding);
        }

        public static StreamReader ObterStreamCorreto(IArquivo arquivo)
        {
            byte[] buffer = arquivo.Conteudo.ToByteArray();
            Encoding encoding = ObterEncodingPorBytes(buffer);

            // The MemoryStream wraps the same buffer that was inspected, so reading starts at byte
            // 0 of the content.
            var memoryStream = new MemoryStream(buffer);
            return new StreamReader(memoryStream, encoding);
        }

        private static Encoding ObterEncodingPorBytes(byte[] buffer)
        {
            Encoding encoding = Encoding.Default;

            if (AssinaturaUTF8(buffer))
            {
                encoding = Encoding.UTF8;
            }
            else if (AssinaturaUnicode(buffer))
            {
                encoding = Encoding.Unicode;
            }
            else if (AssinaturaUnicodeBigEndian(buffer))
            {
                encoding = Encoding.BigEndianUnicode;
            }
            return encoding;
        }

        private static bool AssinaturaUTF8(byte[] buffer)
        {
            return (buffer.Length >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF);
        }

        private static bool AssinaturaUnicode(byte[] buffer)
        {
            return (buffer.Length >= 2 && buffer[0] == 0xFF && buffer[1] == 0xFE);
        }

        private static bool AssinaturaUnicodeBigEndian(byte[] buffer)
        {
            return (buffer.Length >= 2 && buffer[0] == 0xFE && buffer[1] == 0xFF);
        }

        private static byte[] ObterByte(string path)
        {
            // Only five bytes are read. For a shorter file the unread slots stay zero, which
            // matches none of the signatures, so Encoding.Default is chosen.
            byte[] buffer = new byte[5];

            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                file.Read(buffer, 0, 5);
            }

            return buffer;
        }
    }
}

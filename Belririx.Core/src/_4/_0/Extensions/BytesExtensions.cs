/*
 * Detects content formats by their leading signature bytes, which BitConverter.ToString formats as
 * dash-separated uppercase hex, and strips a UTF-8 byte order mark.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belririx.Core._4._0.Extensions
{
    public static class BytesExtensions
    {
        public static bool EstaCompactadoGZIP(this IEnumerable<byte> conteudoBytes)
        {
            var conteudoBytesInicial = conteudoBytes.Take(3);
            var conteudoBytesFormatado = BitConverter.ToString(conteudoBytesInicial.ToArray());
            // Matches the gzip magic bytes followed by the deflate method byte. Inputs shorter
            // than three bytes return false.
            return conteudoBytesFormatado == "1F-8B-08";
        }

        public static bool EstaCompactadoZipFile(this IEnumerable<byte> conteudoBytes)
        {
            var conteudoBytesInicial = conteudoBytes.Take(4);
            var conteudoBytesFormatado = BitConverter.ToString(conteudoBytesInicial.ToArray());
            return conteudoBytesFormatado == "50-4B-03-04";
        }

        public static byte[] RemoverMarcacaoBOMSeExistir(this byte[] conteudo) 
        {            
            var conteudoBytesInicial = conteudo.Take(3);
            var conteudoBytesFormatado = BitConverter.ToString(conteudoBytesInicial.ToArray());
            if (conteudoBytesFormatado == "EF-BB-BF")
                return conteudo.Skip(3).ToArray();
            return conteudo;
        }

    }
}

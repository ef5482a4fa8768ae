/*
 * Builds and checks day-bound tokens, each being the lowercase hex MD5 of a fixed secret, the user
 * name and a ddMMyyyy date. Validation accepts a token made for the given day or for either
 * neighbouring day, so tokens for the day before and the day after also pass.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Belririx.Core.Constante;

namespace Belririx.Core.Dominio.Servicos.Criptografia
{
    public class GeradorHashAutenticacao
    {
        const string ChavePrivada = "CHAVE_PRIVADA_PLACEHOLDER";

        public static IList<string> GerarHash(string usuario, DateTime data)
        {
            return new List<string>{
                                             GerarHashPrivado(usuario, data.AddDays(-1).ToString("ddMMyyyy")),
                                             GerarHashPrivado(usuario, data.ToString("ddMMyyyy")),
                                             GerarHashPrivado(usuario, data.AddDays(1).ToString("ddMMyyyy"))
                                         };
        }

        private static string GerarHashPrivado(string usuario, string data)
        {
            string textoConcatenadoParaHash = ChavePrivada + usuario + data;
                
            var md5 = MD5.Create();
            // Because of Encoding.Default, the hash of a non-ASCII user name depends on the
            // runtime's default encoding.
            var retVal = md5.ComputeHash(Encoding.Default.GetBytes(textoConcatenadoParaHash));

            var retornoFormatado = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                retornoFormatado.Append(retVal[i].ToString("x2"));
            }
            return retornoFormatado.ToString();
        }

        public static bool ValidarHash(string hash, string usuario, DateTime data)
        {
            var hashes = GerarHash(usuario, data);
            // The comparison is exact and case-sensitive, so an uppercase hex form of a valid
            // token is rejected.
            return hashes.Contains(hash);
        }
    }
}

/*
 * Returns the MD5 digest of a string's ASCII bytes as 32 uppercase hex characters. Non-ASCII
 * characters are encoded as '?' first, so different texts can hash alike.
 */
using System.Security.Cryptography;
using System.Text;

namespace Belririx.Core.Dominio.Servicos.Criptografia
{
    public class GeradorHash
    {
        public string ObterHashMD5(string entrada)
        {
            var md5 = MD5.Create();
            var inputBytes = Encoding.ASCII.GetBytes(entrada);
            var hash = md5.ComputeHash(inputBytes);

            var sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}

/*
 * Produces a one-way SHA-256 digest of a text joined to a salt. The same text and salt always give
 * the same result, so the salt must be kept alongside the hash.
 */
using System.Text;
using System.Security.Cryptography;
using Belririx.Core._4._0.Extensions;

namespace Varejo.Core.Criptografia
{
    /// <summary>
    /// Algoritmo de Criptografia SHA256
    /// </summary>
    public class CriptografiaSHA256 : IAlgoritmoCriptografiaComSalt
    {
        /// <summary>
        /// Criptografa um texto e faz uma junção com o salt
        /// </summary>
        /// <param name="texto">Texto a ser criptografado</param>
        /// <param name="salt">Texto utilizado para desincronizar o hash</param>
        /// <returns></returns>
        public string Criptografar(string texto, string salt)
        {
            using (SHA256 hashSha256 = SHA256Managed.Create())
            {
                // The salt is appended after the text, and a null part concatenates as empty.
                byte[] textoConcatenadoBytes = Encoding.UTF8.GetBytes(texto + salt);
                byte[] hash = hashSha256.ComputeHash(textoConcatenadoBytes);
                // Upper-casing fixes the hex letter case, so stored and newly computed hashes
                // compare equal as plain strings.
                return hash.ToHexadecimal().ToUpper();
            }
        }
    }
}

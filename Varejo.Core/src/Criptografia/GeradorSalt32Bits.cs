/*
 * Generates a random salt from 8 bytes of the cryptographic random generator, returned as the hex
 * text produced by ToHexadecimal, for use with IAlgoritmoCriptografiaComSalt.
 */
using System.Security.Cryptography;
using Belririx.Core._4._0.Extensions;

namespace Varejo.Core.Criptografia
{
    /// <summary>
    /// Gerador de salt de 64 bits
    /// </summary>
    public class GeradorSalt32Bits : IGeradorSalt
    {
        private const int QuantidadeBytesSalt = 8;

        /// <summary>
        /// Gera uma string de 16 caracteres randomica
        /// </summary>
        /// <returns></returns>
        public string GerarSalt()
        {
            using (var rng = new RNGCryptoServiceProvider())
            {
                byte[] salt = new byte[QuantidadeBytesSalt];

                rng.GetBytes(salt);

                return salt.ToHexadecimal();
            }
        }
    }
}

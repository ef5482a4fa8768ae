/*
 * Reversible AES encryption of text keyed by a secret string. Criptografar turns UTF-8 text into
 * Base64 ciphertext, and Descriptografar reverses it; both go through ManageCrypt. Key and IV are
 * derived from salt with PBKDF2 and a constant byte salt, so the same salt string always gives the
 * same key and IV, and identical plaintexts give identical ciphertexts. Decryption needs the exact
 * salt used for encryption.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace PontoDeVenda.Dominio.Criptografia
{
    public class CriptografiaProvider
    {
        /// <summary>
        /// Criptografa um texto e retorna seu resultado
        /// </summary>
        /// <param name="entrada"></param>
        /// <param name="salt"></param>
        /// <returns></returns>
        public static string Criptografar(string entrada, string salt)
        {
            var input = System.Text.Encoding.UTF8.GetBytes(entrada);
            var bytes = ManageCrypt(input, AcaoCriptografia.Criptografar, salt);

            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Descriptografa um texto e retorna seu resultado
        /// </summary>
        /// <param name="entrada"></param>
        /// <param name="salt"></param>
        /// <returns></returns>
        public static string Descriptografar(string entrada, string salt)
        {
            // The input must be valid Base64 or FromBase64String throws. A wrong salt typically
            // fails with a CryptographicException when the padding is removed.
            var input = Convert.FromBase64String(entrada);
            var bytes = ManageCrypt(input, AcaoCriptografia.Descriptografar, salt);

            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        private static byte[] ManageCrypt(byte[] input, AcaoCriptografia action, string salt)
        {
            using (var rijndael = new AesManaged())
            using (var pass = new Rfc2898DeriveBytes(salt, new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A }))
            {
                // Key and then IV are read in sequence from one derivation stream: 32 and then 16
                // bytes with AesManaged defaults. Changing the order or sizes changes both, and
                // earlier ciphertexts can no longer be decrypted.
                rijndael.Key = pass.GetBytes(rijndael.KeySize / 8);
                rijndael.IV = pass.GetBytes(rijndael.BlockSize / 8);

                using (var memoryStream = new MemoryStream())
                {
                    using (var cs = new CryptoStream(memoryStream, action == AcaoCriptografia.Criptografar
                                                                                      ? rijndael.CreateEncryptor()
                                                                                      : rijndael.CreateDecryptor(),
                                                    CryptoStreamMode.Write))
                    {
                        cs.Write(input, 0, input.Length);
                        // Close flushes the final padded block into memoryStream; calling ToArray
                        // before it would lose that block.
                        cs.Close();

                        return memoryStream.ToArray();
                    }
                }
            }
        }

        private enum AcaoCriptografia
        {
            Criptografar,
            Descriptografar
        }
    }
}

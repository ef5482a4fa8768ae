/*
 * Hashes strings and encrypts them reversibly. GetMD5Hash appends a fixed suffix and passes the
 * bytes to GetMD5HashPadrao, which renders the MD5 digest as hex. Criptografar and Descriptografar
 * are inverses that derive the same TripleDES key from the class constant, so text encrypted by
 * one is recoverable by the other only while that constant stays the same. The HashSHA1 overloads
 * either sign a SHA-1 digest with a certificate's RSA private key or return the bare digest.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Security.Cryptography.X509Certificates;

namespace Belririx.Core.Dominio.Servicos.Criptografia
{
    public class CryptHelper
    {
        const string chaveMD5 = "CHAVE_CRIPTOGRAFIA_PLACEHOLDER";

        /// <summary>
        /// Gera o hash MD5 de uma string acrescida de um sufixo fixo.
        /// </summary>
        /// <param name="input">String</param>
        /// <returns>Saída padrão MD5</returns>
        public static string GetMD5Hash(string input)
        {
            input += "SUFIXO_HASH_PLACEHOLDER";
            // Encoding.Default depends on the runtime and system, so the same text can hash
            // differently where that default differs.
            var bytes = Encoding.Default.GetBytes(input);
            return GetMD5HashPadrao(bytes);
        }

        public static string GetMD5HashPadrao(byte[] bytes)
        {
            var md5 = MD5.Create();
            var retVal = md5.ComputeHash(bytes);

            var retornoFormatado = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                // "x2" writes two lowercase hex digits per byte, so the result is always 32
                // characters.
                retornoFormatado.Append(retVal[i].ToString("x2"));
            }
            return retornoFormatado.ToString();
        }

        public static string Criptografar(string entrada)
        {
            if (string.IsNullOrEmpty(entrada))
                return string.Empty;

            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            // The MD5 of the constant is exactly 16 bytes, which is a valid two-key TripleDES key.
            // Descriptografar repeats this derivation, and the two must stay identical.
            byte[] chavedes = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(chaveMD5));
            TripleDESCryptoServiceProvider tdesalg = new TripleDESCryptoServiceProvider()
                                                         {
                                                             Key = chavedes,
                                                             Mode = CipherMode.ECB,
                                                             Padding = PaddingMode.PKCS7
                                                         };

            try
            {
                byte[] data = Encoding.UTF8.GetBytes(entrada);

                // Crypt the Data
                ICryptoTransform encripta1 = tdesalg.CreateEncryptor();
                byte[] result1 = encripta1.TransformFinalBlock(data, 0, data.Length);

                // Do the Base 64 Encoding since encrypted data is not string compatible.
                return Convert.ToBase64String(result1);
            }
            finally
            {
                // Releases both providers whether encryption succeeds or throws.
                tdesalg.Clear();
                hashmd5.Clear();
            }
        }

        public static string Descriptografar(string entrada)
        {
            if (string.IsNullOrEmpty(entrada))
                return string.Empty;

            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            byte[] chavedes = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(chaveMD5));
            TripleDESCryptoServiceProvider tdesalg = new TripleDESCryptoServiceProvider()
            {
                Key = chavedes,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            try
            {
                // Invalid Base64 throws FormatException here. Data encrypted under another key, or
                // altered data, may fail the PKCS7 padding check and throw CryptographicException.
                byte[] data = Convert.FromBase64String(entrada);  // Convert from Base64
                ICryptoTransform encripta2 = tdesalg.CreateDecryptor();
                byte[] result2 = encripta2.TransformFinalBlock(data, 0, data.Length);

                return Encoding.UTF8.GetString(result2);
            }
            finally
            {
                tdesalg.Clear();
                hashmd5.Clear();
            }
        }
        public static string HashSHA1(X509Certificate2 cert, string valor)
        {
            var encoding = new ASCIIEncoding();
            // Requires a certificate whose private key is exposed as RSACryptoServiceProvider.
            // ASCII encoding turns non-ASCII characters into '?' before hashing.
            var rsa = cert.PrivateKey as RSACryptoServiceProvider;
            var inputBuffer = encoding.GetBytes(valor);
            var signer = new RSAPKCS1SignatureFormatter(rsa);
            var sha1 = new SHA1CryptoServiceProvider();
            var hash = sha1.ComputeHash(inputBuffer);
            signer.SetHashAlgorithm("SHA1");
            // The returned Base64 is the PKCS#1 v1.5 signature over the SHA-1 digest, not the
            // digest itself.
            inputBuffer = signer.CreateSignature(hash);
            return Convert.ToBase64String(inputBuffer);
        } 
        
        public static string HashSHA1(string valor)
        {
            var encoding = Encoding.UTF8;
           
            var sha1 = new SHA1CryptoServiceProvider();
            var hash = sha1.ComputeHash(encoding.GetBytes(valor));
            return HexdecimalHelper.ToHexadecimal(hash);
        }
    }
}

/*
 * Checks two helpers: the SHA-256 hasher must hash the text with the salt appended, and the AES
 * provider must turn a string back into itself when both calls get the same salt.
 */
using NUnit.Framework;
using PontoDeVenda.Dominio.Criptografia;
using Varejo.Core.Criptografia;

namespace Belririx.Base.Tests
{
    public class CriptografiaTests
    {
        /// <summary>
        /// The expected hash is that of "abc", so it matches only if "ab" and "c" are joined in
        /// that order; "c" before "ab" would hash "cab".
        /// </summary>
        [Test]
        public void Sha256_AplicadoAoTextoSeguidoDoSalt()
        {
            // SHA-256("abc")
            Assert.AreEqual("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD",
                new CriptografiaSHA256().Criptografar("ab", "c"));
        }

        [Test]
        public void Aes_CriptografaEDescriptografaComOMesmoSalt()
        {
            var cifrado = CriptografiaProvider.Criptografar("usuario:senha", "sal");

            // Requiring the cipher text to differ from the input means a provider that returned
            // its input unchanged fails here, even though the round trip below would pass.
            Assert.AreNotEqual("usuario:senha", cifrado);
            Assert.AreEqual("usuario:senha", CriptografiaProvider.Descriptografar(cifrado, "sal"));
        }
    }
}

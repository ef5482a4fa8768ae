/*
 * Checks that ChaveNFCe builds the 44-digit access key with its check digit, and that parsing a
 * key string recovers the fields used to build it.
 */
using System;
using NotaConsumidor.Dominio.ObjetosDeValor;
using NUnit.Framework;

namespace NotaConsumidor.Tests
{
    public class ChaveNFCeTests
    {
        [Test]
        public void Chave_Tem44DigitosComDigitoVerificadorModulo11()
        {
            var chave = new ChaveNFCe(35, new DateTime(2024, 3, 15, 10, 0, 0), 12345678000195L, 65, 1, 123, 1, 12345678);

            Assert.AreEqual("35240312345678000195650010000001231123456781", chave.Chave);
            Assert.AreEqual(1, chave.DigitoVerificador);
        }

        [Test]
        public void ChaveComCodigoAleatorio_LidaDeVolta_DaOsMesmosCampos()
        {
            var gerada = new ChaveNFCe(43, new DateTime(2024, 11, 2), 98765432000110L, 65, 7, 4567, 9);

            var lida = new ChaveNFCe(gerada.Chave);
            var refeita = new ChaveNFCe(43, new DateTime(2024, 11, 2), 98765432000110L, 65, 7, 4567, 9, lida.CodigoNumerico);

            Assert.AreEqual(44, gerada.Chave.Length);
            Assert.AreEqual(gerada.Chave, refeita.Chave);
            Assert.AreEqual(4567, lida.Numero);
            Assert.AreEqual(9, lida.TipoEmissao);
        }
    }
}

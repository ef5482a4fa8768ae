/*
 * Checks CPF and CNPJ validation by check digits, EhCpf on plain numbers, lenient decimal parsing
 * and the modulo 11 and modulo 10 digit calculators, each against values worked out by hand.
 */
using Belririx.Core._4._0.Extensions;
using Belririx.Core.Dominio.Servicos.Criptografia;
using Belririx.Core.Dominio.Servicos.Validacao;
using NUnit.Framework;
using Varejo.Core.Extensions;

namespace Belririx.Base.Tests
{
    public class ValidacaoTests
    {
        [Test]
        public void CpfECnpj_ValidosPelosDigitosVerificadores()
        {
            var validador = new ValidadorCpfCnpj();

            Assert.IsTrue(validador.ValidaCpf("529.982.247-25"));
            Assert.IsFalse(validador.ValidaCpf("529.982.247-26"));
            // A null number gives false instead of throwing.
            Assert.IsFalse(validador.ValidaCpf((long?)null));
            Assert.IsTrue(validador.ValidaCnpj("11.222.333/0001-81"));
            Assert.IsFalse(validador.ValidaCnpj("11.222.333/0001-82"));
            Assert.IsTrue(52998224725L.EhCpf());
            Assert.IsFalse(11222333000181L.EhCpf());
        }

        [Test]
        public void TextoQueNaoEhNumeroViraZeroNoToDecimalOrDefault()
        {
            // The test expects "1,5" to read as 1.5, with the comma as decimal separator, and text
            // that does not parse to give 0.
            Assert.AreEqual(1.5m, "1,5".ToDecimalOrDefault());
            Assert.AreEqual(0m, "abc".ToDecimalOrDefault());
        }

        [Test]
        public void DigitosModulo11EModulo10()
        {
            var calculador = new CalculadorDigitoVerificador();

            // First check digit of CNPJ 11.222.333/0001-81, and the Luhn digit of 7992739871.
            Assert.AreEqual(8, calculador.CalculaDigitoModulo11("112223330001"));
            // Luhn: doubling every second digit from the right, starting with the last 1, gives a
            // digit sum of 67, and 10 - 7 = 3.
            Assert.AreEqual(3, calculador.CalculaDigitoModulo10("7992739871"));
        }
    }
}

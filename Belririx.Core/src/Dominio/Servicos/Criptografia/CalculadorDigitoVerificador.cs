/*
 * Computes a check digit for a string of decimal digits, read right to left, by a modulo 11 or a
 * modulo 10 scheme. Any non-digit character makes Convert.ToInt32 throw FormatException, and an
 * empty string returns 0.
 */
using System;

namespace Belririx.Core.Dominio.Servicos.Criptografia
{
    public class CalculadorDigitoVerificador
    {
        public virtual int CalculaDigitoModulo11(String strText)
        {
            const int caracteresSequencia = 8;
            int[] sequencia = { 2, 3, 4, 5, 6, 7, 8, 9 };
            var soma = 0;
            var sequenciaAtual = 0;
            var posicao = strText.Length - 1;

            while (posicao >= 0)
            {
                var valor = strText[posicao].ToString();
                var valorMultiplicado = Convert.ToInt32(valor) * sequencia[sequenciaAtual];
                soma += valorMultiplicado;
                // Weights cycle through 2 to 9 and restart at 2 from the ninth digit from the
                // right.
                if (sequenciaAtual == (caracteresSequencia - 1))
                    sequenciaAtual = 0;
                else
                    sequenciaAtual++;

                posicao--;
            }
            // For example, "123" gives 3*2 + 2*3 + 1*4 = 16 and 16 % 11 = 5, so the result is 11 -
            // 5 = 6. Remainders 0 and 1 both yield 0.
            var digito = soma % 11;
            if ((digito == 0) || (digito == 1))
                return 0;
            return (11 - digito);
        }

        public int CalculaDigitoModulo10(String strText)
        {
            var sum = 0;
            var posicao = 1;
            var posicaoValor = strText.Length - 1;
            while (posicaoValor >= 0)
            {
                var valor = strText[posicaoValor].ToString();

                // Multiply current digit by its weight (2-1)
                var multiplicadorPosicao = posicao++%2 + 1;
                var subTotal = Convert.ToInt32(valor) * multiplicadorPosicao;

                // A two-digit product is folded to the sum of its digits. For "7", the weight 2
                // gives 14, which becomes 5, and 10 - 5 = 5 is returned.
                if (subTotal > 9)
                    subTotal = subTotal - 9;

                sum += subTotal;
                posicaoValor--;
            }

            var remainder = sum%10;
            return (remainder == 0 ? 0 : (10 - remainder));
        }
    }    
}

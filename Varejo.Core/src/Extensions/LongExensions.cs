/*
 * Helpers for CPF and CNPJ numbers stored as long. EhCpf decides the kind by verifying CPF check
 * digits, and the formatting methods use that answer to choose the CPF or CNPJ layout or padding.
 * Leading zeros are lost in a long, so numbers are padded back to 11 digits before checking.
 * CnpjPertenceAMesmaMatriz compares only the root part of two CNPJs.
 */
using Belririx.Core._4._0.Extensions;

namespace Varejo.Core.Extensions
{
    /// <summary>
    /// Métodos de extensão da classe <see cref="Long"/>
    /// </summary>
    public static class LongExensions
    {
        /// <summary>
        /// Verifica se o número do parâmetro é um CPF ou um CNPJ.
        /// </summary>
        /// <param name="numero">Número a ser checado</param>
        /// <returns>Retorna true caso seja um CPF, false caso contrário.</returns>
        public static bool EhCpf(this long numero)
        {
            var cpf = numero.ToString();

            // A value with more than 11 digits cannot be a CPF, so it returns false and callers
            // treat it as a CNPJ.
            if (cpf.Length > 11)
            {
                return false;
            }

            //Multiplicadores das horfas para o calculo do CPF.
            int[] multiplicadoresHorfa1 = { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicadoresHorfa2 = { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };

            //Preenche com zeros a esquerda para ter 11 dígitos caso algum zero tenha sido removido.
            cpf = cpf.Trim().PadLeft(11, '0');

            //Verificamos apenas os 9 primeiros digitos (que é efetivamente o CPF)
            var cpfTemp = cpf.Substring(0, 9);

            int soma = 0;

            // First check digit: weights 10 down to 2 are applied to the nine base digits, then
            // the sum is taken mod 11. A remainder of 0 or 1 maps to 0; any other remainder r
            // gives 11 - r.
            for (var i = 0; i < 9; i++)
            {
                soma += int.Parse(cpfTemp[i].ToString()) * multiplicadoresHorfa1[i];
            }

            // primeiro resto
            var resto = soma % 11;

            resto = resto < 2 ? 0 : 11 - resto;

            var digito = resto.ToString();

            //Adicionamos o primeiro dígito ao cpfTemporário e faremos um novo cálculo.
            cpfTemp += digito;

            soma = 0;

            // The second pass uses ten digits, including the first computed one, with weights 11
            // down to 2.
            for (var i = 0; i < 10; i++)
            {
                soma += int.Parse(cpfTemp[i].ToString()) * multiplicadoresHorfa2[i];
            }

            resto = soma % 11;

            resto = resto < 2 ? 0 : 11 - resto;

            digito = digito + resto;

            // Example: for 11144477735 the first sum is 162, remainder 8, first digit 3. The
            // second sum is 204, remainder 6, second digit 5. digito becomes the string "35"
            // (string plus int concatenates), and EndsWith returns true.
            return cpf.EndsWith(digito);
        }

        /// <summary>
        /// Formata um CPF ou CNPJ para exibição
        /// </summary>
        /// <param name="cpfCnpj">CPF ou CNPJ a ser formatado</param>
        /// <returns>CPF ou CNPJ formatados</returns>
        public static string FormatarCpfOuCnpjParaExibicao(this long cpfCnpj)
        {
            return EhCpf(cpfCnpj) ? cpfCnpj.FormatarCPFParaExibicao() : cpfCnpj.FormatarCNPJParaExibicao();
        }

        /// <summary>
        /// Formata um CPF ou CNPJ para persistencia
        /// </summary>
        /// <param name="cpfCnpj">CPF ou CNPJ a ser formatado</param>
        /// <returns>CPF ou CNPJ formatados</returns>
        public static string FormatarCpfOuCnpjComZerosAEsquerda(this long cpfCnpj)
        {
            return ((long?)cpfCnpj).FormatarCpfOuCnpjComZerosAEsquerda();
        }

        /// <summary>
        /// Verifica se os CNPJ pertencem a mesma matriz.
        /// </summary>
        /// <param name="cnpj"></param>
        /// <param name="outroCnpj"></param>
        /// <returns></returns>
        public static bool CnpjPertenceAMesmaMatriz(this long cnpj, long outroCnpj)
        {
            var cnpjRaiz = ObterRaizDoCnpj(cnpj);

            var cnpjRaizParaComparacao = ObterRaizDoCnpj(outroCnpj);

            return cnpjRaiz == cnpjRaizParaComparacao;
        }

        private static long ObterRaizDoCnpj(long cnpj)
        {
            // Integer division drops the last six digits, the branch number and check digits. For
            // example, 11222333000181 and 11222333000262 both give 11222333.
            return cnpj / 1000000;
        }
    }
}

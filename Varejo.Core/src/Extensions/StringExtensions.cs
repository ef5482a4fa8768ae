using System;
using Belririx.Core._4._0.Extensions;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Varejo.Core.Extensions
{
    /// <summary>
    /// Métodos de extensão da classe <see cref="String"/>
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Converte a <see cref="String"/> para Decimal.
        /// </summary>
        /// <param name="quantidadeString">Texto que será converido em Decimal.</param>
        /// <returns></returns>
        public static decimal ComoQuantidade(this string quantidadeString)
        {
            quantidadeString = quantidadeString.Replace(".", string.Empty);

            var quantidade = System.Math.Truncate(quantidadeString.ToDecimal().Value * 10000) / 10000;

            return quantidade;
        }

        /// <summary>
        /// Verifica se a string é um valor OK
        /// </summary>
        /// <param name="quantidadeString">string de quantidade a ser verificada</param>
        /// <returns></returns>
        public static bool EhUmaQuantidadeValida(this string quantidadeString)
        {
            if (string.IsNullOrWhiteSpace(quantidadeString))
                return false;

            quantidadeString = quantidadeString.Replace(".", string.Empty);

            return quantidadeString.Count(c => c == ',') <= 1 && quantidadeString.ToDecimal().HasValue;
        }


        /// <summary>
        /// Converte a <see cref="String"/> para Decimal.
        /// </summary>
        /// <param name="valorString">Texto que será converido em Decimal.</param>
        /// <param name="numeroCasasAposAVirgula">Número de casas decimais que devem ser consideradas</param>
        /// <returns></returns>
        public static decimal ComoDecimal(this string valorString, int numeroCasasAposAVirgula = 2)
        {
            valorString = valorString.Replace("R$", string.Empty).Trim();

            if (valorString.Any(c => c == ','))
            {
                valorString = valorString.Replace(".", "");
            }
            else
            {
                // Caso a string tenha um ponto como separador do decimal, este método retira quaisquer outros pontos que estejam na string
                var indexUltimoPonto = valorString.LastIndexOf('.');

                if (indexUltimoPonto != -1)
                {
                    valorString = valorString.Replace(".", " ").Insert(indexUltimoPonto, ".").Replace(" ", string.Empty);
                }
            }

            return valorString.ToDecimal().EmDinheiro(4).Value;
        }

        /// <summary>
        /// Converte o texto em Decimal (Dinheiro).
        /// </summary>
        /// <param name="valorString">Texto que será convertido em Decimal</param>
        /// <returns></returns>
        public static decimal ComoDinheiro(this string valorString)
        {
            return ComoDecimal(valorString, 4);
        }

        public static int ContarOcorrencia(this string conteudo, string trecho)
        {
            var diferenca = conteudo.Length - conteudo.Replace(trecho, "").Length;
            var quantidade = diferenca/trecho.Length;
            return quantidade;
        }



        public static int ContarOcorrencia(this string conteudo, char trecho)
        {
            return conteudo.Length - conteudo.Replace(trecho.ToString(), string.Empty).Length; 
        }

        public static bool EhUmValorDecimalValido(this string valorString)
        {
            if (string.IsNullOrWhiteSpace(valorString))
                return false;

            valorString = valorString.Replace("R$", string.Empty).Trim();

            var regex = new Regex("^\\d+(\\.\\d+)*(\\,\\d+)?$");

            if (!regex.IsMatch(valorString))
                return false;

            return true;
        }

        /// <summary>
        /// Remove caracteres não ASCII, acentos, espaços em branco nas extremidades e quebra de linhas
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoverInvalidos(this string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;

            return RemoverEspacosNasExtremidades(RemoverQuebrasLinha(RemoverNaoASCII(RemoverAcentos(str))));
        }

        private static string RemoverEspacosNasExtremidades(string str)
        {
            return str.Trim();
        }

        /// <summary>
        /// Remove caracteres Não ASCII
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string RemoverNaoASCII(string str)
        {
            return Regex.Replace(str, "[^\\u0000-\\u007F]", "");
        }

        /// <summary>
        /// Remove Quebras de Linhas
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string RemoverQuebrasLinha(string str)
        {
            return Regex.Replace(str, @"(\n|\r|\t)+", string.Empty);
        }

        /// <summary>
        /// Remove caracteres com acentos da string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string RemoverAcentos(string str)
        {
            string stFormD = str.Normalize(System.Text.NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                System.Globalization.UnicodeCategory uc =
                    System.Globalization.CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                if (uc != System.Globalization.UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[ich]);
                }
            }

            return (sb.ToString().Normalize(System.Text.NormalizationForm.FormC));
        }
    }
}

/*
 * Nullable counterparts for CPF and CNPJ. Null gives an empty string for display but null for
 * persistence; any other value goes through EhCpf.
 */
using System;

namespace Varejo.Core.Extensions
{
    /// <summary>
    /// Métodos de Extensão de Long
    /// </summary>
    public static class LongNullableExtensions
    {
        /// <summary>
        /// Formata CPF ou CNPJ para serem exibidos ao usuário.
        /// Caso não seja um CPF/CNPJ válido retorna vazio e não lança exceção
        /// </summary>
        /// <param name="cpfOuCnpj"></param>
        /// <returns></returns>
        public static string FormatarCpfOuCnpjParaExibicao(this long? cpfOuCnpj)
        {
            if (!cpfOuCnpj.HasValue)
            {
                return string.Empty;
            }

            var cpfCnpj = cpfOuCnpj.Value;

            return cpfCnpj.FormatarCpfOuCnpjParaExibicao();
        }

        public static string FormatarCpfOuCnpjComZerosAEsquerda(this long? cpfCnpj)
        {
            if (!cpfCnpj.HasValue)
            {
                return null;
            }

            // CPFs are padded to 11 digits and everything else to 14. For example, 1222333000181
            // has 13 digits, fails EhCpf and becomes 01222333000181.
            return cpfCnpj.Value.EhCpf()
                ? Convert.ToString(cpfCnpj).PadLeft(11, '0')
                : Convert.ToString(cpfCnpj).PadLeft(14, '0');
        }
    }
}

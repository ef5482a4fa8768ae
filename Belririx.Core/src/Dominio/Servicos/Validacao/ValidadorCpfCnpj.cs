using System.Text.RegularExpressions;

namespace Belririx.Core.Dominio.Servicos.Validacao
{
    public class ValidadorCpfCnpj : IValidadorCpfCnpj
    {
        /// <summary>
        /// Realiza a validação do numero do CNPJ conforme a regras definidas
        /// na <see cref="IValidadorCpfCnpj"/>
        /// </summary>
        /// <param name="longCnpj">O numero a ser validado</param>
        /// <returns>Boolean</returns>
        public bool ValidaCnpj(long? longCnpj)
        {
            if (longCnpj <= 0) return false;

            return ValidaCnpj(longCnpj.ToString());
        }

        /// <summary>
        /// Realiza a validação do numero do CNPJ conforme a regras definidas
        /// na <see cref="IValidadorCpfCnpj"/>
        /// </summary>
        /// <param name="cnpjValidar">O numero a ser validado</param>
        /// <returns>Boolean</returns>
        public bool ValidaCnpj(string cnpjValidar)
        {
            string cnpjOriginal = Regex.Replace(cnpjValidar, @"[^\d]", string.Empty);
            string cpfOriginal = cnpjOriginal.PadLeft(14, '0');
            string cnpj11dig = cnpjOriginal.PadLeft(11, '0');

            if (ValidaCnpjComTamanho(cpfOriginal))
            {
                if (ValidaCpfComTamanho(cnpj11dig))
                {
                    return ValidaCnpjComTamanho(cnpjOriginal);
                }

                return true;
            }

            return ValidaCnpjComTamanho(cnpjOriginal);
        }

        private bool ValidaCnpjComTamanho(string cnpjValidar)
        {
            if (cnpjValidar == null) return true;
            if (cnpjValidar.Length != 14) return false;

            int[] multiplicador1 = new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            string cnpj = cnpjValidar.Substring(0, 12);
            int soma = 0;

            for (int i = 0; i < 12; i++)
                soma += int.Parse(cnpj[i].ToString()) * multiplicador1[i];

            int resto = (soma % 11);
            if (resto < 2) resto = 0; else resto = 11 - resto;

            string digito = resto.ToString();
            cnpj += digito;

            soma = 0;
            for (int i = 0; i < 13; i++) soma += int.Parse(cnpj[i].ToString()) * multiplicador2[i];
            resto = (soma % 11);
            if (resto < 2) resto = 0; else resto = 11 - resto;

            digito += resto;

            return cnpjValidar.EndsWith(digito);
        }

        /// <summary>
        /// Realiza a validação do numero do CPF conforme a regras definidas
        /// na <see cref="IValidadorCpfCnpj"/>
        /// </summary>
        /// <param name="longCpf">O numero a ser validado</param>
        /// <returns>Boolean</returns>
        public bool ValidaCpf(long? longCpf)
        {
            if (longCpf == null || longCpf < 100000) return false;

            return ValidaCpfComTamanho(longCpf.ToString().PadLeft(11, '0'));
        }

        /// <summary>
        /// Realiza a validação do numero do CPF conforme a regras definidas
        /// na <see cref="IValidadorCpfCnpj"/>
        /// </summary>
        /// <param name="cpfValidar">O numero a ser validado</param>
        /// <returns>Boolean</returns>
        public bool ValidaCpf(string cpfValidar)
        {
            string cpfOriginal = Regex.Replace(cpfValidar, @"[^\d]", string.Empty);
            string cpf = cpfOriginal.PadLeft(11, '0');
            string cnpj = cpfOriginal.PadLeft(14, '0');

            if (ValidaCpfComTamanho(cpf))
            {
                if (ValidaCnpjComTamanho(cnpj))
                {
                    return ValidaCpfComTamanho(cpfOriginal);
                }

                return true;
            }

            return false;
        }

        private bool ValidaCpfComTamanho(string cpfValidar)
        {
            if (cpfValidar == null) return true;

            if (cpfValidar.Length != 11) return false;

            int[] multiplicador1 = new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            string cpf = cpfValidar.Substring(0, 9);
            int soma = 0;

            for (int i = 0; i < 9; i++)
                soma += int.Parse(cpf[i].ToString()) * multiplicador1[i];
            int resto = (soma % 11);
            if (resto < 2) resto = 0; else resto = 11 - resto;
            string digito = resto.ToString();
            cpf = cpf + digito;
            soma = 0;
            for (int i = 0; i < 10; i++) soma += int.Parse(cpf[i].ToString()) * multiplicador2[i];
            resto = (soma % 11);
            if (resto < 2) resto = 0; else resto = 11 - resto;

            digito += resto;

            return cpfValidar.EndsWith(digito);
        }
    }
}

using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Extensions
{
    public static class ValidationResultExtensions
    {
        /// <summary>
        /// A validation failure for the field; without a message it says the field is required,
        /// e.g. "Bairro".AsValidationResult("o") gives "É obrigatório informar o Bairro.".
        /// </summary>
        public static ValidationResult AsValidationResult(this string campo, string artigo, string mensagem = null)
        {
            return new ValidationResult(mensagem ?? string.Format("É obrigatório informar {0} {1}.", artigo, campo), new[] { campo });
        }
    }
}

/*
 * Validation attribute for money entered as text. The value must pass EhUmValorDecimalValido and,
 * once converted with ComoDecimal(2), be greater than zero; otherwise the error names NomeCampo.
 */
using System.ComponentModel.DataAnnotations;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Models._PrototipoAtributoValidacao
{
    public class Dinheiro : ValidationAttribute
    {
        /// <summary>
        /// Used both inside the message text and as the member name the error is attached to.
        /// </summary>
        public string NomeCampo { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A direct cast, so the attribute only fits string properties; any other type throws
            // InvalidCastException.
            var valorNaTela = (string)value;

            if (valorNaTela.EhUmValorDecimalValido().Equals(false))
                return new ValidationResult($"Informe um valor válido para os {this.NomeCampo}.", new [] { this.NomeCampo });

            var valorParaPersistencia = valorNaTela.ComoDecimal(2);

            // Checked after conversion: text that is a valid decimal but converts to 0 or a
            // negative amount fails here with the "maior que 0" message.
            if (valorParaPersistencia <= 0)
                return new ValidationResult($"O {this.NomeCampo} deve ser maior que 0 (zero).", new [] { this.NomeCampo });
                
            return ValidationResult.Success;
        }

    }
}

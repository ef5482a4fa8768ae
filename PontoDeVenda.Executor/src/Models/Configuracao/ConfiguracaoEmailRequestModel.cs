/*
 * SMTP e-mail settings that are all-or-nothing. Leaving every field blank passes validation, but
 * filling any one of them makes the other four required. UsaSsl is required in both cases through
 * its data annotation, because Validate never looks at it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.Configuracao
{
    public class ConfiguracaoEmailRequestModel : IValidatableObject
    {
        public string EmailRemetente { get; set; }

        public string NomeRemetente { get; set; }

        public string SenhaSmtp { get; set; }

        public string UriServidorSmtp { get; set; }

        public int? PortaSmtp { get; set; }

        [Required(ErrorMessage = "É obrigatório informar se o servidor SMTP usa SSL.")]
        public bool? UsaSsl { get; set; }

        /// <summary>
        /// True when at least one of the four text fields or the port has a value. A string of only
        /// whitespace counts as empty, and UsaSsl is not part of this check.
        /// </summary>
        public bool AlgumDosCamposFoiPreenchido =>
            !(string.IsNullOrWhiteSpace(EmailRemetente)
              && string.IsNullOrWhiteSpace(NomeRemetente)
              && string.IsNullOrWhiteSpace(UriServidorSmtp)
              && string.IsNullOrWhiteSpace(SenhaSmtp)
              && !PortaSmtp.HasValue);

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // With nothing filled in, no errors are produced. For example, if only PortaSmtp = 587
            // is set, this yields four errors, one for each blank text field.
            if (!AlgumDosCamposFoiPreenchido)
                yield break;

            if (string.IsNullOrWhiteSpace(EmailRemetente))
                yield return new ValidationResult("É obrigatório informar o email do remetente.", new[] {"E-mail do Remetente"});

            if (string.IsNullOrWhiteSpace(NomeRemetente))
                yield return new ValidationResult("É obrigatório informar o nome do remetente.", new[] {"Nome do Remetente"});

            if (string.IsNullOrWhiteSpace(UriServidorSmtp))
                yield return new ValidationResult("É obrigatório informar o endereço do servidor SMTP.", new[] { "Endereço do servidor SMTP" });

            if (string.IsNullOrWhiteSpace(SenhaSmtp))
                yield return new ValidationResult("É obrigatório informar a senha do SMTP.", new[] { "Senha do SMTP" });

            if (!PortaSmtp.HasValue)
                yield return new ValidationResult("É obrigatório informar a porta do SMTP.", new[] {"Porta do Remetente"});
        }
    }
}

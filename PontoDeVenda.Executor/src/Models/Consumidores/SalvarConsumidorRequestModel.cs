/*
 * Request for saving a consumer. Nome is required by a data annotation. Validate requires a
 * document that passes either the CPF check or the CNPJ check provided by the string extension
 * methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Belririx.Core._4._0.Extensions;

namespace PontoDeVenda.Executor.Models.Consumidores
{
    public class SalvarConsumidorRequestModel : IValidatableObject
    {
        public string Documento { get; set; }

        [Obsolete]
        public bool EhEstrangeiro { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o Nome.")]
        public string Nome { get; set; }

        public string Email { get; set; }

        public long? Telefone { get; set; }

        public EnderecoModel Endereco { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext contexto)
        {
            // A blank document yields only the "required" error, so the CPF and CNPJ checks never
            // run on empty input.
            if (string.IsNullOrWhiteSpace(Documento))
                yield return new ValidationResult("É obrigatório informar um CPF ou CNPJ.", new[] { "Documento" });
            else if (!Documento.EhUmCpfValido() && !Documento.EhUmCnpjValido())
                yield return new ValidationResult("O documento informado não é um CPF ou CNPJ válido.", new[] { "Documento" });

            // When EhEstrangeiro is set, a country code is required. A null Endereco makes the
            // null-conditional expression null, which counts as a missing country.
            if (EhEstrangeiro && !(Endereco?.CodigoPais).HasValue)
                yield return new ValidationResult("É obrigatório informar o país para consumidores estrangeiros.", new[] { "Endereco.CodigoPais" });
        }
    }
}

/*
 * Request to finalize a sale, with an optional CPF or CNPJ document and an email; Validate accepts
 * a blank document and otherwise requires it to pass one of the two document checks.
 */
using Belririx.Core._4._0.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.Vendas
{
    public class FinalizarVendaRequestModel : VendaIdRequestModel, IValidatableObject
    {
        public string CpfCnpj { get; set; }

        /// <summary>
        /// Returns null for a null or blank CpfCnpj; otherwise passes it through
        /// RemoverCaracteresNaoNumericos and then Convert.ToInt64.
        /// </summary>
        public long? CpfCnpjLong
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CpfCnpj))
                    return Convert.ToInt64(CpfCnpj.RemoverCaracteresNaoNumericos());

                return null;
            }
        }

        public string Email { get; set; }

        #region IValidatableObject

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // The error is reported under the member name "Documento", not "CpfCnpj".
            if (!string.IsNullOrWhiteSpace(CpfCnpj) && !CpfCnpj.EhUmCpfValido() && !CpfCnpj.EhUmCnpjValido())
                yield return new ValidationResult($"O 'Documento' informado não é válido.", new[] { "Documento" });
        }

        #endregion


    }
}

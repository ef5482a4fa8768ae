/*
 * Form model for a seller. Data annotations require Nome (at most 60 characters) and Cpf, and
 * Validate adds a CPF validity check on top of them. The second constructor copies a CompVendedor
 * entity into the model and formats its stored CPF for display.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Belririx.Core._4._0.Extensions;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Executor.Extensions;

namespace PontoDeVenda.Executor.Models.Vendedores
{
    public class VendedorModel : IValidatableObject
    {
        public long? Id { get; set; }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o Nome.")]
        [StringLength(60)]		
        public string Nome { get; set; }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o CPF.")]		
        public string Cpf { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (!Cpf.EhUmCpfValido())
            {
                // The error is attached to the "CPF" member, so it is reported against the field,
                // not the whole form.
                yield return "CPF".AsValidationResult("o", "O CPF informado não é válido.");
            }
        }

        public VendedorModel()
        {
        }
        /// <summary>
        /// Only Cpf is transformed here; Id and Nome are copied as they are.
        /// </summary>
        public VendedorModel(CompVendedor vendedor)
        {
            Id = vendedor.Id;
            Cpf = vendedor.Cpf.FormatarCPFParaExibicao();
            Nome = vendedor.Nome;
        }
    }
}

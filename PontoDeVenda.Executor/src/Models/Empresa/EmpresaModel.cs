/*
 * Holds a company's registration data and checks it in two ways. The Required attributes reject
 * null values and, where AllowEmptyStrings is false, empty or whitespace-only strings. Validate
 * adds a CNPJ test through the EhUmCnpjValido extension and checks the nested Endereco, which the
 * attributes on this class do not reach. Validate yields one result for each failing address field
 * instead of stopping at the first. The enum properties are unchecked casts of the stored
 * integers.
 */
using PontoDeVenda.Executor.Extensions;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Belririx.Core._4._0.Extensions;

namespace PontoDeVenda.Executor.Models.Empresa
{
    public class EmpresaModel : IValidatableObject
    {
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar a Razão Social.")]
        public string RazaoSocial { get; set; }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o CNPJ.")]
        public string Cnpj { get; set; }
        public string NomeFantasia { get; set; }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar a Inscrição Estadual.")]
        public string InscricaoEstadual { get; set; }
        /// <summary>
        /// Held as int? so that a missing value reaches Required as null instead of being bound as
        /// 0.
        /// </summary>
        [Required(ErrorMessage = "É obrigatório informar o Regime Tributário.")]
        public int? CodigoRegimeTributario { get; set; }
        /// <summary>
        /// Reads .Value, so it throws InvalidOperationException while CodigoRegimeTributario is
        /// null; any integer casts, even one with no matching enum member.
        /// </summary>
        public Dominio.EmpresaEmissora.CodigoRegimeTributario CodigoRegimeTributarioEnum { get { return (Dominio.EmpresaEmissora.CodigoRegimeTributario)CodigoRegimeTributario.Value; } }
        [Required(ErrorMessage = "É obrigatório informar o Segmento.")]
        public int? Segmento { get; set; }
        /// <summary>
        /// Same as above: it throws while Segmento is null and does not check that the value is
        /// defined.
        /// </summary>
        public Dominio.EmpresaEmissora.Segmentos SegmentoEnum { get { return (Dominio.EmpresaEmissora.Segmentos)Segmento.Value; } }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o Nome.")]
        public string Nome { get; set; }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o E-mail.")]
        public string Email { get; set; }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o Telefone.")]
        public string Telefone { get; set; }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o Celular.")]
        public string Celular { get; set; }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o Nome da Contabilidade.")]
        public string NomeContabilidade { get; set; }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o E-mail da Contabilidade.")]
        public string EmailContabilidade { get; set; }
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o Telefone da Contabilidade..")]
        public string TelefoneContabilidade { get; set; }
        public string ContatoContabilidade { get; set; }
        /// <summary>
        /// Has no attribute; Validate reports a null Endereco and each of its missing fields.
        /// </summary>
        public EnderecoEmpresaModel Endereco { get; set; }
        /// <summary>
        /// Validate does not inspect this.
        /// </summary>
        public LogoEmpresaModel Logo { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // A blank CNPJ is left to the Required attribute, so it gets one error and not an
            // invalid-CNPJ error as well.
            if (!string.IsNullOrWhiteSpace(Cnpj) && !Cnpj.EhUmCnpjValido())
                yield return "CNPJ".AsValidationResult("o", "O CNPJ informado não é válido.");

            // A null address yields a single result and skips the field checks, which would
            // otherwise dereference null.
            if (Endereco == null)
            {
                yield return "Endereço".AsValidationResult("o");
            }
            else
            {
                if (string.IsNullOrWhiteSpace(Endereco.Bairro))
                    yield return "Bairro".AsValidationResult("o");

                if (string.IsNullOrWhiteSpace(Endereco.Logradouro))
                    yield return "Logradouro".AsValidationResult("o");

                if (string.IsNullOrWhiteSpace(Endereco.Numero))
                    yield return "Número".AsValidationResult("o");

                // Cep is an int?, so only its presence is checked, not its digits or length.
                if (!Endereco.Cep.HasValue)
                    yield return "CEP".AsValidationResult("o");

                if (!Endereco.CodigoEstado.HasValue)
                    yield return "Estado".AsValidationResult("o");

                if (!Endereco.CodigoMunicipio.HasValue)
                    yield return "Município".AsValidationResult("o");
            }
        }
    }

    public class EnderecoEmpresaModel
    {
        public int? Cep { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public int? CodigoMunicipio { get; set; }
        public int? CodigoEstado { get; set; }
        /// <summary>
        /// A nullable cast: null stays null, and an undefined number passes through unchecked.
        /// </summary>
        public Dominio.Consumidores.Enderecos.Estado? CodigoEstadoEnum { get { return (Dominio.Consumidores.Enderecos.Estado?)CodigoEstado; } }
    }
}

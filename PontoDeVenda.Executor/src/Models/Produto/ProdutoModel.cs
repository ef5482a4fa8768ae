/*
 * Holds a product form as submitted text and converts it for validation. Attributes check presence
 * and lengths, while Validate adds cross-field rules. Numeric fields arrive as strings, and the
 * *Decimal properties turn them into decimals, mapping blank text to null so an omitted value
 * differs from zero. Validate looks up the chosen retail transaction and unit of measure through
 * their repositories, and the transaction it finds decides whether CEST is mandatory. Its results
 * are yielded one by one, so those lookups run only when the caller enumerates that far.
 */
using Nancy.Validation;
using PontoDeVenda.Dominio.Produtos.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Varejo.Core.Extensions;
using Varejo.BancoDados;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.UnidadesMedida;

namespace PontoDeVenda.Executor.Models.Produto
{
    public class ProdutoModel : IValidatableObject
    {
        /// <summary>
        /// Accepted EAN lengths, shared by all instances; Validate tests the raw text length
        /// against them.
        /// </summary>
        private static readonly int[] TamanhosValidosEAN = new int[] { 8, 12, 13, 14 };

        public long? Id { get; set; }
        [Required(ErrorMessage = "É obrigatório informar o Código.")]
        public string Codigo { get; set; }
        public string EAN { get; set; }
        [StringLength(60, ErrorMessage = "A Referência não pode conter mais do que sessenta (60) caracteres.")]
        public string Referencia { get; set; }

        [Required(ErrorMessage = "É obrigatório informar a Descrição.")]
        [StringLength(120, ErrorMessage = "A Descrição não pode conter mais do que cento e vinte (120) caracteres.")]
        public string Descricao { get; set; }
        [Required(ErrorMessage = "É obrigatório informar o NCM.")]
        public string NCM { get; set; }
        [Required(ErrorMessage = "É obrigatório informar o Valor Unitário.")]
        public string ValorUnitario { get; set; }
        /// <summary>
        /// Has no blank check of its own; Validate reads it only after the text is non-blank and
        /// passes EhUmValorDecimalValido.
        /// </summary>
        public decimal ValorUnitarioDecimal { get { return this.ValorUnitario.ComoDinheiro(); } }
        public string PercentualAliquotaFCP { get; set; }
        public decimal? PercentualAliquotaFCPDecimal
        {
            get
            {
                // Blank or whitespace text gives null instead of a parsed number, which lets
                // Validate tell an omitted percentage from one typed as zero.
                return string.IsNullOrWhiteSpace(this.PercentualAliquotaFCP) ? default(decimal?) : this.PercentualAliquotaFCP.ComoDecimal(2);
            }
        }
        public string PercentualAliquotaPersonalizada { get; set; }
        public decimal? PercentualAliquotaPersonalizadaDecimal
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.PercentualAliquotaPersonalizada) ? default(decimal?) : this.PercentualAliquotaPersonalizada.ComoDecimal(2);
            }
        }
        public string PercentualReducaoBaseCalculoICMS { get; set; }
        public decimal? PercentualReducaoBaseCalculoICMSDecimal
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.PercentualReducaoBaseCalculoICMS) ? default(decimal?) : this.PercentualReducaoBaseCalculoICMS.ComoDecimal(2);
            }
        }
        public int? CodigoANP { get; set; }
        public string DescricaoANP { get; set; }
        public string PercentualGLP { get; set; }
        public decimal? PercentualGLPDecimal
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.PercentualGLP) ? default(decimal?) : this.PercentualGLP.ComoDecimal(2);
            }
        }
        public string PercentualGNN { get; set; }
        public decimal? PercentualGNNDecimal
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.PercentualGNN) ? default(decimal?) : this.PercentualGNN.ComoDecimal(2);
            }
        }
        public string PercentualGNI { get; set; }
        public decimal? PercentualGNIDecimal
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.PercentualGNI) ? default(decimal?) : this.PercentualGNI.ComoDecimal(2);
            }
        }        
        public string CodigoBeneficioFiscal { get; set; }
        public string CEST { get; set; }
        [Range(0, 8, ErrorMessage = "Deve-se informar um valor entre zero (0) e oito (8) para a 'Origem de Mercadoria'.")]
        [Required(ErrorMessage = "É obrigatório informar a Origem do Produto.")]
        public OrigemMercadoria Origem { get; set; }
        [Required(ErrorMessage = "É obrigatório informar a Unidade de Medida.")]
        public long? UnidadeMedida { get; set; }
        [Required(ErrorMessage = "É obrigatório informar a Transação de Varejo.")]
        public long? TransacaoVarejo { get; set; }
        public string EANTributacao { get; set; }
        public long? UnidadeMedidaTributacao { get; set; }
        public string FatorConversaoUnidadeTributacao { get; set; }
        public decimal? FatorConversaoUnidadeTributacaoDecimal
        {
            get
            {
                // Null when the factor is blank; Validate treats that as no factor, so a tax unit
                // paired with a blank factor is reported.
                return string.IsNullOrWhiteSpace(this.FatorConversaoUnidadeTributacao) ? default(decimal?) : this.FatorConversaoUnidadeTributacao.ComoDecimal(2);
            }
        }

        /// <summary>
        /// Each rule is checked on its own and yields its own result, so one field can produce
        /// several messages; for example, an EAN of "12AB" fails both the length test (4 is not
        /// allowed) and the digits-only test.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Blank or unparseable text gives the 'valid value' message, and only parseable text
            // reaches the positive check, so "0" or "-1" give the 'greater than zero' message
            // instead.
            if (!string.IsNullOrWhiteSpace(this.ValorUnitario) && this.ValorUnitario.EhUmValorDecimalValido())
            {
                if (this.ValorUnitarioDecimal <= 0)
                    yield return new ValidationResult("O Valor unitário deve ser maior que 0 (zero).", new string[] { "Valor unitário" });
            }
            else
            {
                yield return new ValidationResult("Informe um valor válido para o Valor unitário", new string[] { "Valor unitário" });
            }

            // These percentages are optional: blank text is skipped, but anything typed must parse
            // and be strictly positive, so "0" is rejected while an empty field passes.
            if (!string.IsNullOrWhiteSpace(this.PercentualAliquotaPersonalizada))
            {
                if (this.PercentualAliquotaPersonalizada.EhUmValorDecimalValido())
                {
                    // Inside this branch the text is non-blank, so the decimal has a value; the
                    // negated comparison rejects zero and negatives.
                    if (!(this.PercentualAliquotaPersonalizadaDecimal > 0))
                        yield return new ValidationResult("A Alíquota personalizada deve ser maior que 0 (zero).", new string[] { "Alíquota personalizada" });
                }
                else
                {
                    yield return new ValidationResult("Informe um valor válido para a Alíquota personalizada.", new string[] { "Alíquota personalizada" });
                }
            }

            if (!string.IsNullOrWhiteSpace(this.PercentualReducaoBaseCalculoICMS))
            {
                if (this.PercentualReducaoBaseCalculoICMS.EhUmValorDecimalValido())
                {
                    if (!(this.PercentualReducaoBaseCalculoICMSDecimal > 0))
                        yield return new ValidationResult("O Percentual de Redução da BC deve ser maior que 0 (zero).", new string[] { "Percentual de Redução da BC" });
                }
                else
                {
                    yield return new ValidationResult("Informe um valor válido para o Percentual de Redução da BC.", new string[] { "Percentual de Redução da BC" });
                }
            }

            #region EAN
            // Whitespace-only EAN counts as absent, but the length and digit checks use the
            // untrimmed text, so surrounding spaces add to the length and fail the digits test.
            if (this.EAN != null && this.EAN.Trim() != string.Empty)
            {
                if (!TamanhosValidosEAN.Contains(this.EAN.Length))
                    yield return new ValidationResult("O código 'EAN' deve ter oito (8), doze (12), treze (13) ou quatorze (14) caracteres.", new string[] { "" });

                if (!this.EAN.All(Char.IsDigit))
                    yield return new ValidationResult("O código 'EAN' deve ser composto apenas por números.", new string[] { "" });
            }
            #endregion

            #region TRANSAÇÕES VAREJO
            // The lookup runs only when TransacaoVarejo has a value, a missing one being reported
            // by Required; each call queries the repository.
            var transacaoVarejo = this.TransacaoVarejo.HasValue ? new Dominio.TransacoesVarejo.RepositorioTransacoesVarejo().BuscarPorId(this.TransacaoVarejo.Value) : null;
            
            // The else-if means the CEST requirement is judged only when the transaction was
            // found. With a transaction that demands CEST and a CEST of "12345", this branch
            // reports it as required and the check below also reports the wrong length; with a
            // null CEST, only this message appears.
            if (this.TransacaoVarejo.HasValue && transacaoVarejo == null)
                yield return new ValidationResult("'Transação de Varejo' não cadastrada.", new string[] { "" });
            else if (transacaoVarejo != null && transacaoVarejo.ExigeCEST && (this.CEST == null || this.CEST.Length != 7))
                yield return new ValidationResult("O campo 'CEST' é obrigatório para transação de varejo informada.", new string[] { "" });

            // Applies whatever the transaction is; a blank CEST is skipped here.
            if (!string.IsNullOrWhiteSpace(this.CEST) && this.CEST.Length != 7)
                yield return new ValidationResult("O campo 'CEST' deve ter sete (7) números.", new string[] { "" });
            #endregion

            #region NCM
            // Allowed NCM lengths; the single entry makes eight the only accepted length.
            int[] CompratimentosValidoNCM = new int[]{ 8 };
            // NCM is checked only when present; a missing value is reported by Required.
            if (this.NCM != null && !CompratimentosValidoNCM.Contains(this.NCM.Length))
                yield return new ValidationResult("O código 'NCM' deve ter oito (8) números.", new string[] {"" });

            // This is separate from the length test: "1234" fails only the length, and "12A45678"
            // fails only the digits.
            if (this.NCM != null && !this.NCM.All(Char.IsDigit))
                yield return new ValidationResult("O código 'NCM' deve ser composto apenas por números.", new string[] { "" });
            #endregion

            #region UNIDADE DE MEDIDA

            // As with the transaction lookup, this runs only when UnidadeMedida has a value.
            var unidadeMedida = this.UnidadeMedida.HasValue ? new Dominio.UnidadesMedida.RepositorioUnidadesMedida().BuscarPorId(this.UnidadeMedida.Value) : null;

            // Only the existence of the unit is checked; the record found is not otherwise used.
            if (this.UnidadeMedida.HasValue && unidadeMedida == null)
                yield return new ValidationResult("'Unidade de Medida' não cadastrada.", new string[] { "" });

            #endregion

            #region UNIDADE DE TRIBUTAÇÃO
            // The tax unit and its conversion factor must come together: a unit without a factor
            // fails here, and a factor or tax EAN without a unit fails below.
            if (this.UnidadeMedidaTributacao != null && this.FatorConversaoUnidadeTributacaoDecimal == null)
                yield return new ValidationResult("É necessário informar um fator de conversão para a unidade de tributação.", new string[] { "" });

            // The tax EAN needs a unit but gets no format check of its own, unlike the EAN above.
            if ((this.UnidadeMedidaTributacao == null) && (this.FatorConversaoUnidadeTributacaoDecimal != null || !string.IsNullOrWhiteSpace(this.EANTributacao)))
                yield return new ValidationResult("É necessário informar uma unidade de tributação.", new string[] { "" });
            #endregion
        }
    }
}

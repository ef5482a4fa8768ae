/*
 * Validates a retail transaction's tax codes: exactly one of CST or CSOSN must be given, and any
 * CFOP, CSOSN or CST must match a member of its enum. Error messages listing the allowed codes are
 * built from Enum.GetValues and wrapped by the AsValidationResult extension.
 */
using Nancy.Validation;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Executor.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace PontoDeVenda.Executor.Models.TransacoesVarejo
{
    public class TransacaoVarejoModel : IValidatableObject
    {
        public long? Id { get; set; }
        [Required(ErrorMessage = "É obrigatório informar o Nome.")]
        public string Nome { get; set; }
        [StringLength(6, ErrorMessage = "A Abreviatura não pode conter mais do que cinco (5) caracteres.")]
        [Required(ErrorMessage = "É obrigatório informar a Abreviatura.", AllowEmptyStrings = false)]
        public string Abreviatura { get; set; }
        [Required(ErrorMessage = "É obrigatório informar o CFOP.")]
        public int? Cfop { get; set; }
        /// <summary>
        /// Casting an int to the enum does not check membership, so an undeclared number still
        /// yields a non-null value; Validate catches this by comparing with Enum.GetValues.
        /// </summary>
        public CFOP? CfopEnum { get { return (CFOP?)this.Cfop; } }
        public bool ExigeCodigoANP { get; set; }
        public bool ExigeCEST { get; set; }
        /// <summary>
        /// Nullable so that CST or CSOSN can be left out; Validate requires exactly one of the
        /// pair.
        /// </summary>
        public int? Csosn { get; set; }
        public CsosnICMS? CsosnEnum { get { return (CsosnICMS?)this.Csosn; } }
        public int? Cst { get; set; }
        public CstICMS? CstEnum { get { return (CstICMS?)this.Cst; } }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Zero counts as given, since only null is tested; both null or both set each produce
            // one message.
            if (this.CsosnEnum == null && this.CstEnum == null)
                yield return "CST ou CSOSN".AsValidationResult("o","É obrigatório informar o CST ou CSN.");

            if (this.CsosnEnum != null && this.CstEnum != null)
                yield return "CST ou CSOSN".AsValidationResult("o", "Não é permitido informar CST e CSOSN ao mesmo tempo.");

            var cfopValidos = (CFOP[])Enum.GetValues(typeof(CFOP));

            if (this.CfopEnum != null && !cfopValidos.Contains(this.CfopEnum.Value))
            {
                // The message lists every declared CFOP as its plain integer, joined by commas.
                string valoresValidosCFOP = string.Join(", ", cfopValidos.Select(v => (int)v));

                yield return "CFOP".AsValidationResult("o", string.Format("Os valores permitidos para CFOP são {0}.", valoresValidosCFOP));
            }

            var csosnValidos = (CsosnICMS[])Enum.GetValues(typeof(CsosnICMS));

            if (this.CsosnEnum != null && !csosnValidos.Contains(this.CsosnEnum.Value))
            {
                string valoresValidosCSOSN = string.Join(", ", csosnValidos.Select(v => (int)v));

                yield return "CSOSN".AsValidationResult("o", string.Format("Os valores permitidos para CSOSN são {0}.", valoresValidosCSOSN));
            }

            var cstValidos = (CstICMS[])Enum.GetValues(typeof(CstICMS));

            if (this.CstEnum != null && !cstValidos.Contains(this.CstEnum.Value))
            {
                // Unlike CFOP and CSOSN, CST codes are shown padded to two digits, so 0 appears as
                // "00" while 40 stays "40".
                string valoresValidosCST = string.Join(", ", cstValidos.Select(valor =>
                {
                    string codigos = ((int)valor).ToString().PadLeft(2, '0');

                    return codigos;
                }));

                yield return "CST".AsValidationResult("o", string.Format("Os valores permitidos para CST são {0}.", valoresValidosCST));
            }
        }
    }
}

/*
 * Request to inutilizar a range of note numbers within a series; the series, both range ends and a
 * non-blank reason are all required.
 */
using System.ComponentModel.DataAnnotations;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Models.Inutilizacoes
{
    public class InutilizarNumeracaoRequestModel
    {
        /// <summary>
        /// The numeric fields are nullable so Required can tell an omitted value from 0.
        /// </summary>
        [Required(ErrorMessage = "É obrigatório informar a série.")]
        public int? Serie { get; set; }
        
        [Required(ErrorMessage = "É obrigatório informar a numeração de início.")]
        public int? NumeracaoInicio { get; set; }
        
        [Required(ErrorMessage = "É obrigatório informar a numeração de fim.")]
        public int? NumeracaoFim { get; set; }
        
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar o motivo.")]
        public string Motivo { get; set; }

        public override string ToString()
        {
            // Lists every field, e.g. series 1 with range 10 to 15 prints "Serie: 1.
            // NumeracaoInicio: 10. NumeracaoFim: 15."; null values appear empty.
            return $"InutilizarNumeracaoRequestModel - Serie: {this.Serie}. NumeracaoInicio: {this.NumeracaoInicio}. NumeracaoFim: {this.NumeracaoFim}. Motivo: {this.Motivo}.";
        }
    }
}

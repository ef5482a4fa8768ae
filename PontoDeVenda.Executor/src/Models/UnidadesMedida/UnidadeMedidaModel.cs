/*
 * Carries a unit of measure's id and description; only its attributes validate it, requiring a
 * description of at most six characters.
 */
using Nancy.Validation;
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.UnidadesMedida
{
    public class UnidadeMedidaModel
    {
        public long? Id { get; set; }

        [Required(ErrorMessage = "É obrigatório informar a Descrição.")]
        [StringLength(6, ErrorMessage = "A Descrição não pode conter mais do que seis (6) caracteres.")]
        public string Descricao { get; set; }
    }
}

/*
 * Carries the page number and page size for a paginated search, both validated as required.
 */
namespace PontoDeVenda.Executor.Models
{
    using System.ComponentModel.DataAnnotations;

    public class BuscaPaginadaRequestModel
    {
        /// <summary>
        /// Both properties are nullable, so a value left out stays null and fails the Required
        /// check instead of silently becoming zero.
        /// </summary>
        [Required(ErrorMessage = "É obrigatório informar uma página.")]
        public int? Pagina { get; set; }

        [Required(ErrorMessage = "É obrigatório informar a quantidade de itens por página.")]
        public int? QuantidadeItensPorPagina { get; set; }
    }
}

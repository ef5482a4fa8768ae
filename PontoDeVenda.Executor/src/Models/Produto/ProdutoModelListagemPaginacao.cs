/*
 * Describes a paged product search. Page number, page size and filter type are required, and
 * Filtro is optional text.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.Produto
{
    public class ProdutoModelListagemPaginacao
    {
        [Required(ErrorMessage = "É obrigatório informar a página de busca.")]
        public int? Pagina { get; set; }

        [Required(ErrorMessage = "É obrigatório informar a quantidade de registros por página.")]
        public int? QuantidadeItensPorPagina { get; set; }

        /// <summary>
        /// The range is inclusive, so 0 through 4 pass and 5 fails. Range accepts null, and
        /// Required then reports the missing value.
        /// </summary>
        [Range(0, 4, ErrorMessage = "O 'Tipo de Filtro' deve ter o valor entre zero (0) e quatro (4).")]
        [Required(ErrorMessage = "É obrigatório informar o 'Tipo de Filtro'.")]
        public byte? TipoFiltro { get; set; }
        public string Filtro { get; set; }
    }
}

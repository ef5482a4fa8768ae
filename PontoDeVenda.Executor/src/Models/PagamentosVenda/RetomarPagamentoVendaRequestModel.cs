/*
 * Requests resuming payment of a sale, identified only by the required IdVenda.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.PagamentosVenda
{
    public class RetomarPagamentoVendaRequestModel
    {
        [Required(ErrorMessage = "O IdVenda é obrigatório.")]
        public long? IdVenda { get; set; }
    }
}

/*
 * Base request carrying a sale id, nullable so Required can reject a request that omits it.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.Vendas
{
    public class VendaIdRequestModel
    {
        [Required(ErrorMessage = "É obrigatório informar o IdVenda.")]
        public long? IdVenda { get; set; }
    }
}

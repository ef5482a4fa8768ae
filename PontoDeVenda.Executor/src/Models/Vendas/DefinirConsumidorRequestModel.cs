/*
 * Request for linking a consumer to a sale, with both ids nullable so that Required rejects an
 * omitted value instead of accepting a default zero.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.Vendas
{
    public class DefinirConsumidorRequestModel
    {
        [Required(ErrorMessage = "O IdVenda é obrigatório.")]
        public long? IdVenda { get; set; }

        [Required(ErrorMessage = "O IdConsumidor é obrigatório.")]
        public long? IdConsumidor { get; set; }

    }
}

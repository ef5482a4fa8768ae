/*
 * Binds the choice of a seller for a sale: IdVenda must be present, while IdVendedor may be null.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.Vendas
{
    public class SelecionarVendedorRequestModel
    {
        public long? IdVendedor { get; set; }

        [Required]
        public long? IdVenda { get; set; }
    }
}

/*
 * Returns only the sale's updated total after an item is removed.
 */
namespace PontoDeVenda.Executor.Models.ItemVenda
{
    public class ExcluirItemVendaResponseModel
    {
        public decimal TotalVenda { get; set; }
    }
}

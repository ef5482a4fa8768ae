/*
 * Carries the outcome of editing a sale item: the item's totals and discount, the updated sale
 * total and a formatted quantity.
 */
namespace PontoDeVenda.Executor.Models.ItemVenda
{
    public class EditarItemVendaResponseModel
    {
        public decimal ValorTotalItem { get; set; }
        public decimal? ValorDesconto { get; set; }
        public decimal ValorFinalItem { get; set; }
        public decimal TotalVenda { get; set; }
        public string QuantidadeFormatada { get; set; }
    }
}

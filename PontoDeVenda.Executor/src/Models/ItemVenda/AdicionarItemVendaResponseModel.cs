/*
 * Carries the id of an item just added to a sale and its quantity formatted for display.
 */
namespace PontoDeVenda.Executor.Models.ItemVenda
{
    public class AdicionarItemVendaResponseModel
    {
        public long IdItem { get; set; }

        public string QuantidadeFormatada { get; set; }
    }
}

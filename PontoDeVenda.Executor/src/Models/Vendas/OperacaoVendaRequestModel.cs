/*
 * Base request holding an optional sale id; the cancellation, e-mail and start-sale requests
 * inherit it.
 */
namespace PontoDeVenda.Executor.Models.Vendas
{
    public class OperacaoVendaRequestModel
    {       
        public long? IdVenda { get; set; }    
    }
}

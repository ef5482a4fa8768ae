/*
 * Carries one message string as the response body.
 */
namespace PontoDeVenda.Executor.Models.ListaVendas
{
    public class ListaVendasReenviarResponseModel
    {
        public string Mensagem { get; set; }
    }
}

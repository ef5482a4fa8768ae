/*
 * Carries one nullable long value as the response when a payment starts.
 */
namespace PontoDeVenda.Executor.Models.PagamentosVenda
{
    public class IniciarPagamentoResponseModel
    {
        public long? L { get; set; }
    }
}

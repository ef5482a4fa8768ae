/*
 * Contract that sends a note cancellation request and returns its outcome.
 */
namespace PontoDeVenda.Dominio.Cancelamentos
{
    public interface IClienteCancelamentoSefaz
    {
        IResultadoCancelamentoNota SolicitarCancelamento(IDadosCancelamento cancelamento);
    }
}

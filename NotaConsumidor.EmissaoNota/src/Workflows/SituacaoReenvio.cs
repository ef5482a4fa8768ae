/*
 * Retry hint attached to results: 0 means do not resend, 1 means resend.
 */
namespace NotaConsumidor.EmissaoNota.Workflows
{
    public enum SituacaoReenvio
    {
        NaoDeveReenviar = 0,
        DeveReenviar = 1
    }
}

/*
 * Outcome of a note operation: success, error or denied, numbered 1 to 3.
 */
namespace NotaConsumidor.EmissaoNota.Workflows
{
    internal enum SituacaoOperacaoNota
    {
        Sucesso = 1,
        Erro = 2,
        Denegado = 3
    }
}

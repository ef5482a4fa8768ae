/*
 * Two outcomes of note consolidation, numbered from 1: success or error.
 */
namespace NotaConsumidor.EmissaoNota.Consolidacao
{
    internal enum StatusConsolidacaoNota
    {
        Sucesso = 1,
        Erro = 2
    }
}

/*
 * Two outcomes of an offline contingency emission: issued (1) or error (2).
 */
namespace NotaConsumidor.EmissaoNota.ContingenciaOffLine
{
    internal enum StatusEmissaoOffLine
    {
        Emitido = 1,
        Erro = 2
    }
}

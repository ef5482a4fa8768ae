/*
 * Outcome categories for sending a fiscal event, numbered from one, so zero matches none.
 */
namespace NotaConsumidor.CancelamentoNota.TransmissaoSefaz
{
    enum StatusEnvioEventoFiscal
    {
        Autorizado = 1,
        Rejeitado = 2,
        Erro = 3,
        RejeitadoDuplicidade = 4,
        RejeitadoForaDoPrazo = 5
    }
}

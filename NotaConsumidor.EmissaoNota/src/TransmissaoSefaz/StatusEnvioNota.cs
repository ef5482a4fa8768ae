/*
 * Outcomes of sending a note to SEFAZ: authorized, denied, several kinds of rejection, and error.
 */
namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz
{
    internal enum StatusEnvioNota
    {
        Autorizada = 1,
        Denegada = 2,
        Rejeitada = 3,
        RejeitadaDuplicMesmaChaveAcesso = 4,
        RejeitadaDuplicDiferencaChaveAcesso = 5,
        RejeitadaSefazParalizada = 6,
        RejeitadaReconhecimentoCertificado = 7,
        Erro = 6,
    }
}

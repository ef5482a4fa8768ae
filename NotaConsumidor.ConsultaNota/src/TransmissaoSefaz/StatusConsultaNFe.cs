/*
 * Outcome categories of a note-status query; each member's numeric value is set explicitly, so
 * integer casts map to fixed members.
 */
namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz
{
    internal enum StatusConsultaNFe
    {
        Autorizada = 0,
        Rejeitado = 1,
        Denegada = 2,
        Erro = 3,
        NaoLocalizada = 4,
        Cancelada = 5,
        SefazParalizada = 6,
        RejeitadaReconhecimentoCertificado = 7
    }

}

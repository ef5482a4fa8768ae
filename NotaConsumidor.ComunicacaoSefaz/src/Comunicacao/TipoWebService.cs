namespace NotaConsumidor.ComunicacaoSefaz.Comunicacao
{
    /// <summary>
    /// SEFAZ service a call or an address is for. NFe and ConsultaSituacaoNFCe are the names the
    /// emission and consultation factories use for the authorization and consultation services.
    /// </summary>
    public enum TipoWebService
    {
        NFCeAutorizacaoComZip = 1,
        NFCeAutorizacaoSemZip = 2,
        NFCeRetAutorizacao = 3,
        NFCeConsulta = 4,
        NFCeRecepcaoEvento = 5,
        NFCeInutilizacao = 6,
        NFCeQRCode = 7,
        NFCeConsultaConsumidor = 8,

        NFe = NFCeAutorizacaoSemZip,
        ConsultaSituacaoNFCe = NFCeConsulta
    }
}

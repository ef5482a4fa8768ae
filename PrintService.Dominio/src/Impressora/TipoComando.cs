/*
 * Names the commands of IProtocoloImpressora, one member for each method except CarregarDLL.
 * IniciarPorta is 0, and FecharPorta, the last, is 18.
 */
namespace PrintService.Dominio.Impressora
{
    public enum TipoComando
    {
        IniciarPorta,
        CortarPapel,
        ConfigurarModeloImpressora,
        ConfigurarTamanhoExtrato,
        DefinirTipoDeProtocolo,
        LimparBuffer,
        ResetarImpressora,
        DefinirTamanhoFonte,
        DefinirCodePage,
        DefinirEspacamentoEntreLinhas,
        ConfigurarCodigoDeBarras,
        EscreverTexto,
        AvancarLinha,
        ImprimirQrcode,
        ImprimirCodigoDeBarras,
        Centralizar,
        RemoverCentralizacao,
        ImprimirImagem,
        FecharPorta
    }
}

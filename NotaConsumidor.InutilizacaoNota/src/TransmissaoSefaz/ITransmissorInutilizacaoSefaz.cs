namespace NotaConsumidor.InutilizacaoNota.TransmissaoSefaz
{
    using NotaConsumidor.Dominio.EstruturaParaXml.TInutilizacao;

    /// <summary>
    /// Envia um pedido de inutilização de numeração à Sefaz e devolve o retorno classificado.
    /// </summary>
    public interface ITransmissorInutilizacaoSefaz
    {
        RetornoEnvioInutilizacao Transmitir(TInutNFe inutilizacao);
    }
}

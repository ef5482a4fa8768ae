/*
 * Contract that sends a batch XML to SEFAZ and returns the send result.
 */
namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz
{
    using ObjetosDeValor;

    internal interface ITransmissorNotaParaSefaz
    {
        RetornoEnvioNFCe Transmitir(XmlDeLote xmlDeLote);
    }
}

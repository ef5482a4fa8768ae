/*
 * Contract for sending a TEvento and getting back its submission result.
 */
namespace NotaConsumidor.CancelamentoNota.TransmissaoSefaz
{
    using NotaConsumidor.Dominio.EstruturaParaXml.TEvento;

    public interface ITransmissorEventoParaSefaz
    {
        RetornoEnvioEventoFiscal Transmitir(TEvento evento);
    }
}

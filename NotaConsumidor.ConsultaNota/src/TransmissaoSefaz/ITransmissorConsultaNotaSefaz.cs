/*
 * Declares the contract for sending one note-status query to Sefaz and getting back its outcome.
 */
using NotaConsumidor.ConsultaNota.ObjetosDeValor;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz
{
    public interface ITransmissorConsultaNotaSefaz
    {
        RetornoEnvioConsultaSituacaoNota Transmitir(DadosConsultaNota dadosConsultaNota);
    }
}

/*
 * Receives an update package as raw bytes and reports the outcome.
 */
using PrintService.Dominio.ObjetosDeValor;

namespace PrintService.Dominio.Servico
{
    public interface IInicializadorAtualizacaoPrintService
    {
        RetornoAtualizacao TransferirPacoteDeAtualizacao(byte[] atualizacao);
    }
}

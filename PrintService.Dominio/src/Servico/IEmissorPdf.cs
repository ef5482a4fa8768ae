/*
 * Takes generated PDF bytes together with the print object they belong to.
 */
using PrintService.Dominio.Entidades;

namespace PrintService.Dominio.Servico
{
    public interface IEmissorPdf
    {
        void EmitirPdf(byte[] pdf, ObjetoImpressao objetoImpressao);
    }
}

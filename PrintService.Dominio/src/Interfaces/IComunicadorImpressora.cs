/*
 * Sends one print entity to a named destination and returns no result.
 */
using PrintService.Dominio.Entidades;

namespace PrintService.Dominio.Interfaces
{
    public interface IComunicadorImpressora
    {
        void Enviar(EntidadeImpressao entidadeImpressao, string destinoImpressao);
    }
}

/*
 * Contract for sending a GDI print document to its resolved printer.
 */
namespace PrintService.Impressao.Emissor
{
    using PrintService.Dominio.Entidades.GDI;

    public interface IEmissorGDIImpressora
    {
        void Emitir(DocumentoImpressaoGDI documentoImpressaoGdi);
    }
}

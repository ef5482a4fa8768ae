/*
 * Extends the media contract with a closing step and a getter for the accumulated print document.
 */
using PrintService.Dominio.Entidades;

namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    public abstract class MidiaImpressaoImpressora : MidiaImpressao
    {
        public abstract void Finalizar();

        public abstract EntidadeImpressao ObterDocumentoImpressao();
    }
}

/*
 * Adds one method to the print media contract that returns the PDF as bytes.
 */
namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    public abstract class MidiaGeracaoPDF : MidiaImpressao
    {
        public abstract byte[] ObterPDF();
    }
}

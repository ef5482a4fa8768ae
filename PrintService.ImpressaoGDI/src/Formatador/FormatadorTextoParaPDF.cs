/*
 * PDF text formatter that keeps the medium typed as MidiaGeracaoPDF next to the base reference, so
 * ObterPDF can return the bytes produced from the formatted content.
 */
using PrintService.Dominio.Entidades;
using PrintService.ImpressaoGDI.MidiaImpressao;

namespace PrintService.ImpressaoGDI.Formatador
{
    internal class FormatadorTextoParaPDF : FormatadorTexto, IFormatadorTextoParaPDF
    {
        private readonly MidiaGeracaoPDF impressora;

        public FormatadorTextoParaPDF(MidiaGeracaoPDF impressora, int qtdeCaracteresPorLinha)
            : base(impressora, qtdeCaracteresPorLinha)
        {
            this.impressora = impressora;
        }

        public byte[] ObterPDF()
        {
            return impressora.ObterPDF();
        }
    }
}

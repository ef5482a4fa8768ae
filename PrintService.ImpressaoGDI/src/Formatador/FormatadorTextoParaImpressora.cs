/*
 * Text formatter for printer media. It keeps the same medium as the base class, typed as
 * MidiaImpressaoImpressora, so Finalizar and ObterDocumentoImpressao can forward to it once the
 * base methods have written the content.
 */
using PrintService.Dominio.Entidades;
using PrintService.ImpressaoGDI.MidiaImpressao;

namespace PrintService.ImpressaoGDI.Formatador
{
    internal class FormatadorTextoParaImpressora : FormatadorTexto, IFormatadorTextoParaImpressora
    {
        private readonly MidiaImpressaoImpressora impressora;
        public FormatadorTextoParaImpressora(MidiaImpressaoImpressora impressora, int qtdeCaracteresPorLinha) :
            base(impressora, qtdeCaracteresPorLinha)
        {
            this.impressora = impressora;
        }

        public void Finalizar()
        {
            impressora.Finalizar();
        }

        public EntidadeImpressao ObterDocumentoImpressao()
        {
            return impressora.ObterDocumentoImpressao();
        }
    }
}

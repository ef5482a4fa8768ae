/*
 * Builds the PDF generator for a data type: a new PDF medium wrapped in a text formatter of the
 * given line width is handed to the registered A4 PDF layout. That same shared layout instance is
 * returned, so each call re-initializes it.
 */
using PrintService.ImpressaoGDI.Formatador;
using PrintService.ImpressaoGDI.MidiaImpressao;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    internal class DispositivoDeGeracaoDePdf : IDispositivoGeracaoPDF
    {
        public GeradorPdfCupomBase<TDadosImpressao> GeradorPDF<TDadosImpressao>(int qtdeCaracteresPorLinha)
            where TDadosImpressao : IDadosImpressaoCupom
        {
            var formatadorTextoParaPDF = new FormatadorTextoParaPDF(new MidiaImpressaoPDF(), qtdeCaracteresPorLinha);
            ArmazemLayoutsDeImpressao<TDadosImpressao>.GeradorPDFLayoutA4.Inicializar(formatadorTextoParaPDF);
            return ArmazemLayoutsDeImpressao<TDadosImpressao>.GeradorPDFLayoutA4;
        }
    }
}

/*
 * Returns the registered print layout for the data type, initialized with a formatter over a new
 * console medium of the given width. The layout is a shared static instance, so each call replaces
 * the formatter given by earlier calls.
 */
using PrintService.Dominio.Entidades;
using PrintService.ImpressaoGDI.Formatador;
using PrintService.ImpressaoGDI.MidiaImpressao;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    internal class DispositivoDeImpressaoConsole : IDispositivoDeImpressao
    {
        public GeradorDocumentoImpressaoCupomBase<TDadosImpressao> ObterImpressora<TDadosImpressao>(int qtdeCaracteresPorLinha) where TDadosImpressao : IDadosImpressaoCupom
        {
            GeradorDocumentoImpressaoCupomBase<TDadosImpressao> impressora = ArmazemLayoutsDeImpressao<TDadosImpressao>.LayoutImpressao;
            impressora.Inicializar(new FormatadorTextoParaImpressora(new MidiaImpressaoConsole(qtdeCaracteresPorLinha), qtdeCaracteresPorLinha));
            return impressora;
        }
    }
}

/*
 * Returns the coupon layout for a data type, read from the static ArmazemLayoutsDeImpressao for
 * that type and initialized, before being returned, with a text formatter over a POS print medium
 * of the given line width.
 */
using PrintService.Impressao.Impressao;
using PrintService.ImpressaoGDI.Formatador;
using PrintService.ImpressaoGDI.MidiaImpressao;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    class DispositivoDeImpressaoSerial : IDispositivoDeImpressao
    {
        public GeradorDocumentoImpressaoCupomBase<TDadosImpressao> ObterImpressora<TDadosImpressao>(int qtdeCaracteresPorLinha) where TDadosImpressao : IDadosImpressaoCupom
        {
            var formatador = new FormatadorTextoParaImpressora(new MidiaImpressaoPOS(qtdeCaracteresPorLinha), qtdeCaracteresPorLinha);
            ArmazemLayoutsDeImpressao<TDadosImpressao>.LayoutImpressao.Inicializar(formatador);
            return ArmazemLayoutsDeImpressao<TDadosImpressao>.LayoutImpressao;
        }
    }
}

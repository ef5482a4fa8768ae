/*
 * Like the serial device, but the formatter writes to a MidiaImpressaoWindowsTermica bound to the
 * printer name given at construction; the layout comes from ArmazemLayoutsDeImpressao for the data
 * type and is initialized before being returned.
 */
using PrintService.Impressao.Impressao;
using PrintService.ImpressaoGDI.Formatador;
using PrintService.ImpressaoGDI.MidiaImpressao;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    public class DispositivoDeImpressaoWindowsTermica : IDispositivoDeImpressao
    {
        private readonly string nomeImpressora;

        public DispositivoDeImpressaoWindowsTermica(string nomeImpressora)
        {
            this.nomeImpressora = nomeImpressora;
        }

        public GeradorDocumentoImpressaoCupomBase<TDadosImpressao> ObterImpressora<TDadosImpressao>(int qtdeCaracteresPorLinha) where TDadosImpressao : IDadosImpressaoCupom
        {
            // The same line width is given to both the print medium and the formatter.
            var formatador = new FormatadorTextoParaImpressora(new MidiaImpressaoWindowsTermica(nomeImpressora, qtdeCaracteresPorLinha), qtdeCaracteresPorLinha);
            ArmazemLayoutsDeImpressao<TDadosImpressao>.LayoutImpressao.Inicializar(formatador);
            return ArmazemLayoutsDeImpressao<TDadosImpressao>.LayoutImpressao;
        }
    }
}

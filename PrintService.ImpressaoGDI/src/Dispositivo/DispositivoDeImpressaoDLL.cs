/*
 * Returns the registered print layout for the data type, initialized with a formatter over a new
 * DLL medium of the given width. The layout is shared and static, so each call overwrites the
 * formatter handed to it earlier.
 */
using PrintService.Dominio.Entidades;
using PrintService.ImpressaoGDI.Formatador;
using PrintService.ImpressaoGDI.MidiaImpressao;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    public class DispositivoDeImpressaoDLL : IDispositivoDeImpressao
    {
        public GeradorDocumentoImpressaoCupomBase<TDadosImpressao> ObterImpressora<TDadosImpressao>(int qtdeCaracteresPorLinha) where TDadosImpressao : IDadosImpressaoCupom
        {
            var impressora = ArmazemLayoutsDeImpressao<TDadosImpressao>.LayoutImpressao;
            var formatador = new FormatadorTextoParaImpressora(new MidiaImpressaoDLL(qtdeCaracteresPorLinha), qtdeCaracteresPorLinha);
            impressora.Inicializar(formatador);
            return impressora;
        }
    }
}

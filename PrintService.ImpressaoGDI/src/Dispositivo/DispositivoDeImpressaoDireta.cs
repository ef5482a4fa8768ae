/*
 * Returns the registered print layout for the data type, initialized with a formatter over a new
 * A4 medium for the named printer. The layout is a shared static instance, so each call replaces
 * the formatter of any earlier call.
 */
using PrintService.Dominio.Entidades;
using PrintService.ImpressaoGDI.Formatador;
using PrintService.ImpressaoGDI.MidiaImpressao;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    internal class DispositivoDeImpressaoDireta : IDispositivoDeImpressao
    {
        /// <summary>
        /// Printer name fixed at construction; every ObterImpressora call builds a fresh
        /// MidiaImpressaoA4 for it with the requested line width.
        /// </summary>
        private readonly string nomeImpressora;
        
        public DispositivoDeImpressaoDireta(string nomeImpressora)
        {
            this.nomeImpressora = nomeImpressora;
        }

        public GeradorDocumentoImpressaoCupomBase<TDadosImpressao> ObterImpressora<TDadosImpressao>(int qtdeCaracteresPorLinha) where TDadosImpressao : IDadosImpressaoCupom
        {
            var impressoraImpressao = new MidiaImpressaoA4(nomeImpressora, qtdeCaracteresPorLinha);
            GeradorDocumentoImpressaoCupomBase<TDadosImpressao> impressora = ArmazemLayoutsDeImpressao<TDadosImpressao>.LayoutImpressao;
            impressora.Inicializar(new FormatadorTextoParaImpressora(impressoraImpressao, qtdeCaracteresPorLinha));
            return impressora;
        }
    }
}

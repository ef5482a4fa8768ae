/*
 * Picks how a PDF reaches the printer from the configured communication mode and returns the
 * matching IEnviadorImpressao. Both reader modes share one sender class that launches an external
 * executable, and only the LeitorPDF value passed to it differs. The queue mode copies the file to
 * its destination. The network mode receives the integration settings, whose delay it uses to pace
 * segmented sends.
 */
using PrintService.Dominio.Configuracao;
using PrintService.Dominio.Servico;

namespace PrintService.Impressao.Factory
{
    public sealed class EnviadorImpressaoFactory : IEnviadorImpressaoFactory
    {
        /// <summary>
        /// Reads the settings from the factory on every call and delegates to the overload below,
        /// so the mode is chosen per call.
        /// </summary>
        public IEnviadorImpressao Criar(IConfiguracoesPrintServiceFactory configuracoesPrintServiceFactory)
        {
            return Criar(configuracoesPrintServiceFactory.ConfiguracoesPrintService);
        }

        public IEnviadorImpressao Criar(ConfiguracoesPrintService configuracoesPrintService)
        {
            switch (configuracoesPrintService.ModoDeComunicacaoComImpressora)
            {
                case ModosDeComunicacaoImpressora.FoxitReader:
                    // The FoxitReader mode runs the bundled Foxit Reader.
                    return new Impressao.EnviadorImpressao(new Belririx.Core.Dominio.Servicos.Processos.ProcessWrapper(), Impressao.LeitorPDF.FoxItReader);
                    
                case ModosDeComunicacaoImpressora.SumatraPDF:
                    // Same sender class as the FoxitReader case; the enum value selects the
                    // executable name and the argument order.
                    return new Impressao.EnviadorImpressao(new Belririx.Core.Dominio.Servicos.Processos.ProcessWrapper(), Impressao.LeitorPDF.SumatraPDF);

                case ModosDeComunicacaoImpressora.TransmissaoParaFilaDeImpressao:
                    return new Impressao.EnviadorImpressaoEmFilaDeImpressao();
                    
                case ModosDeComunicacaoImpressora.TransmissaoParaImpressoraDeRede:
                    return new Impressao.EnviadorImpressaoEmRede(configuracoesPrintService.ConfiguracaoIntegracao);

                // Unknown modes throw instead of falling back to a default sender.
                default:
                    throw new System.NotSupportedException(string.Format("Modo de comunicação com a impressora {0} não suportado", configuracoesPrintService.ModoDeComunicacaoComImpressora));
            }
        }
    }
}

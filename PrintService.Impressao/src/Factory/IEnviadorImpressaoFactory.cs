/*
 * Creates print senders, either from a configuration factory or directly from an already loaded
 * configuration object.
 */
namespace PrintService.Impressao.Factory
{
    using PrintService.Dominio.Configuracao;
    using PrintService.Dominio.Servico;

    public interface IEnviadorImpressaoFactory
    {
        IEnviadorImpressao Criar(IConfiguracoesPrintServiceFactory configuracoesPrintServiceFactory);

        IEnviadorImpressao Criar(ConfiguracoesPrintService configuracoesPrintService);
    }
}

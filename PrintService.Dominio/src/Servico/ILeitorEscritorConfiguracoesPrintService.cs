/*
 * Persists and loads ConfiguracoesPrintService; the implementation shown uses one XML file in the
 * application's base directory.
 */
using PrintService.Dominio.Configuracao;

namespace PrintService.Dominio.Servico
{
    public interface ILeitorEscritorConfiguracoesPrintService
    {
        void GravarConfiguracoes(ConfiguracoesPrintService configuracoesPrintService);

        ConfiguracoesPrintService LerConfiguracoes();
    }
}

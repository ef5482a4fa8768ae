/*
 * Supplies the settings loaded through the reader/writer. The file is read on first access only,
 * and that result is cached.
 */
using PrintService.Dominio.Servico;

namespace PrintService.Dominio.Configuracao
{
    public class ConfiguracoesPrintServiceFactory : IConfiguracoesPrintServiceFactory
    {
        private readonly ILeitorEscritorConfiguracoesPrintService leitorEscritorConfiguracoesPrintService;
        private ConfiguracoesPrintService configuracoesPrintService;

        public ConfiguracoesPrintServiceFactory(ILeitorEscritorConfiguracoesPrintService leitorEscritorConfiguracoesPrintService)
        {
            this.leitorEscritorConfiguracoesPrintService = leitorEscritorConfiguracoesPrintService;
        }

        public ConfiguracoesPrintService ConfiguracoesPrintService
        {
            // A read that throws leaves the cache empty, so the next access reads again. Once a
            // read succeeds, later edits to the file are not seen through this instance.
            get { return configuracoesPrintService ?? (configuracoesPrintService = leitorEscritorConfiguracoesPrintService.LerConfiguracoes()); }
        }
    }
}

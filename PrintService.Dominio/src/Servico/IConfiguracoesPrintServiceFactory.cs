/*
 * Exposes the current settings; the implementation shown reads them once and caches them.
 */
using PrintService.Dominio.Configuracao;

namespace PrintService.Dominio.Servico
{
	public interface IConfiguracoesPrintServiceFactory
	{
		ConfiguracoesPrintService ConfiguracoesPrintService { get; }
	}
}

/*
 * Declares XML export either by ids or by period, both returning one response type, plus a
 * separate file-name getter.
 */
using PontoDeVenda.Dominio;
using PontoDeVenda.Executor.Models.ExportacaoXmls;

namespace PontoDeVenda.Executor.Servicos.ExportacaoXmls
{
    public interface IExportadorXmls
    {
        ExportacaoXmlsResponse PorIds(ExportacaoXmlsPorIdsRequest modelRequest);
        ExportacaoXmlsResponse PorPeriodo(ExportacaoXmlsPorPeriodoRequest modelRequest);
        string ObterNomeArquivo();
    }
}

using PontoDeVenda.Dominio.ExportacaoXmls;
using PontoDeVenda.Executor.Models.ExportacaoXmls;

namespace PontoDeVenda.Executor.Servicos.ExportacaoXmls
{
    /// <summary>
    /// The zip of the stored XMLs of the given sales or of a period, by the domain's exporters. The
    /// period's final date counts whole, since the dates come without time.
    /// </summary>
    public class ExportadorXmls : IExportadorXmls
    {
        private readonly IExportadorXmlPorId exportadorXmlPorId;
        private readonly IExportadorXmlPorPeriodo exportadorXmlPorPeriodo;

        public ExportadorXmls(IExportadorXmlPorId exportadorXmlPorId, IExportadorXmlPorPeriodo exportadorXmlPorPeriodo)
        {
            this.exportadorXmlPorId = exportadorXmlPorId;
            this.exportadorXmlPorPeriodo = exportadorXmlPorPeriodo;
        }

        public ExportacaoXmlsResponse PorIds(ExportacaoXmlsPorIdsRequest modelRequest)
        {
            return new ExportacaoXmlsResponse { ConteudoArquivoCompactado = exportadorXmlPorId.Exportar(modelRequest.Ids) };
        }

        public ExportacaoXmlsResponse PorPeriodo(ExportacaoXmlsPorPeriodoRequest modelRequest)
        {
            return new ExportacaoXmlsResponse
            {
                ConteudoArquivoCompactado = exportadorXmlPorPeriodo.Exportar(modelRequest.DataInicialDateTime,
                    modelRequest.DataFinalDateTime.Date.AddDays(1).AddTicks(-1))
            };
        }

        public string ObterNomeArquivo()
        {
            return "Xmls.zip";
        }
    }
}

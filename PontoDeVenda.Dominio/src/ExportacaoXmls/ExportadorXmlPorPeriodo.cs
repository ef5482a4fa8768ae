/*
 * Builds one export archive for a date range. It joins the authorized-note files of the sales from
 * the repository's period query with the files of the Inutilizacoes whose DataCriacao falls in the
 * same range, and hands them to the file exporter.
 */
using System;
using System.Linq;
using PontoDeVenda.Dominio.ExportacaoArquivos;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;

namespace PontoDeVenda.Dominio.ExportacaoXmls
{
    /// <summary>
    /// A zip with the authorized XMLs of the sales finalized in the period and the XMLs of the
    /// voids made in it.
    /// </summary>
    internal class ExportadorXmlPorPeriodo : IExportadorXmlPorPeriodo
    {
        private readonly IRepositorioVendas repositorioVendas;
        private readonly ICriadorArquivosExportacao criadorArquivosExportacao;
        private readonly IExportadorArquivos exportadorArquivos;

        public ExportadorXmlPorPeriodo(IRepositorioVendas repositorioVendas, ICriadorArquivosExportacao criadorArquivosExportacao,
            IExportadorArquivos exportadorArquivos)
        {
            this.repositorioVendas = repositorioVendas;
            this.criadorArquivosExportacao = criadorArquivosExportacao;
            this.exportadorArquivos = exportadorArquivos;
        }

        public byte[] Exportar(DateTime dataInicio, DateTime dataFim)
        {
            // Both bounds are inclusive and compared with the time of day. For example, dataInicio
            // at midnight of day 1 and dataFim at midnight of day 2 take an item created exactly
            // at that second midnight, but not one created at 10:00 on day 2.
            var arquivos = criadorArquivosExportacao.Criar(repositorioVendas.BuscarVendasComAutorizacaoPorPeriodo(dataInicio, dataFim))
                .Concat(criadorArquivosExportacao.Criar(repositorioVendas.BuscarInutilizacoes(i => i.DataCriacao >= dataInicio && i.DataCriacao <= dataFim)));

            return exportadorArquivos.Exportar(arquivos);
        }
    }
}

/*
 * Builds one export archive for the sales picked by id. The authorized-note files of those sales
 * are concatenated with the files of the Inutilizacoes found for the same ids, and the whole
 * sequence goes to the file exporter, which returns the archive bytes.
 */
using System.Linq;
using PontoDeVenda.Dominio.ExportacaoArquivos;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;

namespace PontoDeVenda.Dominio.ExportacaoXmls
{
    /// <summary>
    /// A zip with the authorized XMLs of the given sales and the XMLs of their voids.
    /// </summary>
    internal class ExportadorXmlPorId : IExportadorXmlPorId
    {
        private readonly IRepositorioVendas repositorioVendas;
        private readonly ICriadorArquivosExportacao criadorArquivosExportacao;
        private readonly IExportadorArquivos exportadorArquivos;

        public ExportadorXmlPorId(IRepositorioVendas repositorioVendas, ICriadorArquivosExportacao criadorArquivosExportacao,
            IExportadorArquivos exportadorArquivos)
        {
            this.repositorioVendas = repositorioVendas;
            this.criadorArquivosExportacao = criadorArquivosExportacao;
            this.exportadorArquivos = exportadorArquivos;
        }

        /// <summary>
        /// Because ids is params, this can also be called as Exportar() with no ids; then both
        /// queries receive an empty array. Concat is lazy, so the two groups are only turned into
        /// files when the exporter enumerates them, sales first.
        /// </summary>
        public byte[] Exportar(params long[] ids)
        {
            var arquivos = criadorArquivosExportacao.Criar(repositorioVendas.BuscarVendasComAutorizacaoPorId(ids))
                .Concat(criadorArquivosExportacao.Criar(repositorioVendas.BuscarInutilizacoesDasVendasPorId(ids)));

            return exportadorArquivos.Exportar(arquivos);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe;
using PontoDeVenda.Dominio.ExportacaoArquivos;
using PontoDeVenda.Dominio.Inutilizacoes.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.ExportacaoXmls
{
    /// <summary>
    /// One file per stored XML: the authorized note (named by its key) or the void (named by its
    /// series and range). Sales and voids without a stored XML give no file.
    /// </summary>
    internal class CriadorArquivosExportacao : ICriadorArquivosExportacao
    {
        private readonly IArmazenadorArquivosCompactados armazenadorArquivosCompactados;

        public CriadorArquivosExportacao(IArmazenadorArquivosCompactados armazenadorArquivosCompactados)
        {
            this.armazenadorArquivosCompactados = armazenadorArquivosCompactados;
        }

        public IEnumerable<ArquivoExportacao> Criar(IEnumerable<Venda> vendas)
        {
            return vendas
                .Where(v => v.Nota.IdArquivoAutorizacao.HasValue)
                .Select(v => new ArquivoExportacao(string.Format("{0}-nfce.xml", v.Nota.Chave),
                    armazenadorArquivosCompactados.ObterConteudoXml(v.Nota.IdArquivoAutorizacao.Value)))
                .ToList();
        }

        public IEnumerable<ArquivoExportacao> Criar(IEnumerable<Inutilizacao> inutilizacoes)
        {
            return inutilizacoes
                .Where(i => i.IdArquivoXml.HasValue)
                .Select(i => new ArquivoExportacao(string.Format("inutilizacao-{0}-{1}-{2}.xml", i.Serie, i.NumeracaoInicio, i.NumeracaoFim),
                    armazenadorArquivosCompactados.ObterConteudoXml(i.IdArquivoXml.Value)))
                .ToList();
        }
    }
}

/*
 * Writes all products from the repository with ProdutoExportacaoMap into Produtos.txt, with '|'
 * between fields. The generated stream is then read back into the returned ArquivoExportacao.
 */
using System.IO;
using Belririx.EDocsPack.CSV.Relatorio;
using CsvHelper.Configuration;
using PontoDeVenda.Dominio.ExportacaoArquivos;
using PontoDeVenda.Dominio.Produtos;

namespace PontoDeVenda.Executor.Servicos.Exportacoes.Produtos
{
    /// <summary>
    /// Exports every product in the layout of the product import ('|', header line), so the file
    /// can be imported again.
    /// </summary>
    public class ServicoExportacaoProduto : IServicoExportacao
    {
        private readonly IRepositorioProdutos repositorioProdutos;
        private readonly IGeradorRelatorioCSV geradorRelatorioCSV;

        public ServicoExportacaoProduto(IRepositorioProdutos repositorioProdutos, IGeradorRelatorioCSV geradorRelatorioCSV)
        {
            this.repositorioProdutos = repositorioProdutos;
            this.geradorRelatorioCSV = geradorRelatorioCSV;
        }

        public ArquivoExportacao Exportar()
        {
            // The file is held in memory as one string. The reader is disposed first and then the
            // generated file.
            using (var arquivo = geradorRelatorioCSV.GerarRelatorio<ProdutoExportacaoMap, Produto>(repositorioProdutos.BuscarTodos(), "Produtos.txt", "|"))
            using (var leitor = new StreamReader(arquivo.Conteudo))
                return new ArquivoExportacao(arquivo.Nome, leitor.ReadToEnd());
        }
    }

    public class ProdutoExportacaoMap : ClassMap<Produto>
    {
        public ProdutoExportacaoMap()
        {
            Map(p => p.Codigo).Index(0);
            Map(p => p.Descricao).Index(1);
            Map(p => p.EAN).Index(2);
            Map(p => p.Referencia).Index(3);
            Map(p => p.NCM).Index(4);
            Map(p => p.CEST).Index(5);
            Map(p => p.ValorUnitario).Index(6);
            // Related records are written by readable values: the unit's description and the
            // transaction's abbreviation. ConversorProduto looks these same values up again when
            // the file is imported.
            Map(p => p.UnidadeMedida.Descricao).Name("UnidadeMedida").Index(7);
            Map(p => p.TransacaoVarejo.Abreviatura).Name("TransacaoVarejo").Index(8);
            Map(p => p.OrigemMercadoria).Name("Origem").Index(9);
            Map(p => p.PercentualAliquotaPersonalizada).Index(10);
            // The header reads PercentualReducaoBaseCalculoICMS, the name ProdutoArquivo uses,
            // while the property here is PercentualReducaoBaseCalculo.
            Map(p => p.PercentualReducaoBaseCalculo).Name("PercentualReducaoBaseCalculoICMS").Index(11);
        }
    }
}

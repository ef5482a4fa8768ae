/*
 * Writes every salesperson, name and then CPF, through VendedorExportacaoMap into Vendedores.txt,
 * separated by '|'. The generated stream is read back into the ArquivoExportacao it returns.
 */
using System.IO;
using Belririx.EDocsPack.CSV.Relatorio;
using CsvHelper.Configuration;
using PontoDeVenda.Dominio.ExportacaoArquivos;
using PontoDeVenda.Dominio.Vendedores;

namespace PontoDeVenda.Executor.Servicos.Exportacoes.Vendedores
{
    /// <summary>
    /// Exports every salesperson ('|', header line).
    /// </summary>
    public class ServicoExportacaoVendedor : IServicoExportacao
    {
        private readonly IRepositorioVendedores repositorioVendedores;
        private readonly IGeradorRelatorioCSV geradorRelatorioCSV;

        public ServicoExportacaoVendedor(IRepositorioVendedores repositorioVendedores, IGeradorRelatorioCSV geradorRelatorioCSV)
        {
            this.repositorioVendedores = repositorioVendedores;
            this.geradorRelatorioCSV = geradorRelatorioCSV;
        }

        public ArquivoExportacao Exportar()
        {
            // The whole file is held in memory as one string. The generated stream and its reader
            // are both disposed before the method returns.
            using (var arquivo = geradorRelatorioCSV.GerarRelatorio<VendedorExportacaoMap, Vendedor>(repositorioVendedores.BuscarTodos(), "Vendedores.txt", "|"))
            using (var leitor = new StreamReader(arquivo.Conteudo))
                return new ArquivoExportacao(arquivo.Nome, leitor.ReadToEnd());
        }
    }

    public class VendedorExportacaoMap : ClassMap<Vendedor>
    {
        public VendedorExportacaoMap()
        {
            // Index fixes the column order, and the headers keep the property names Nome and Cpf.
            Map(v => v.Nome).Index(0);
            Map(v => v.Cpf).Index(1);
        }
    }
}

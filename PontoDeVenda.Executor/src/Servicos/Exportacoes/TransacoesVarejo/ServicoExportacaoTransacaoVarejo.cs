/*
 * Writes all retail transactions through TransacaoVarejoExportacaoMap into TransacoesVarejo.txt,
 * separated by '|'. It returns the file's name and text as an ArquivoExportacao after disposing
 * the generated stream.
 */
using System.IO;
using Belririx.EDocsPack.CSV.Relatorio;
using CsvHelper.Configuration;
using PontoDeVenda.Dominio.ExportacaoArquivos;
using PontoDeVenda.Dominio.TransacoesVarejo;

namespace PontoDeVenda.Executor.Servicos.Exportacoes.TransacoesVarejo
{
    /// <summary>
    /// Exports every retail transaction ('|', header line); the CFOP goes out as its number.
    /// </summary>
    public class ServicoExportacaoTransacaoVarejo : IServicoExportacao
    {
        private readonly IRepositorioTransacoesVarejo repositorioTransacoesVarejo;
        private readonly IGeradorRelatorioCSV geradorRelatorioCSV;

        public ServicoExportacaoTransacaoVarejo(IRepositorioTransacoesVarejo repositorioTransacoesVarejo, IGeradorRelatorioCSV geradorRelatorioCSV)
        {
            this.repositorioTransacoesVarejo = repositorioTransacoesVarejo;
            this.geradorRelatorioCSV = geradorRelatorioCSV;
        }

        public ArquivoExportacao Exportar()
        {
            using (var arquivo = geradorRelatorioCSV.GerarRelatorio<TransacaoVarejoExportacaoMap, TransacaoVarejo>(repositorioTransacoesVarejo.BuscarTodos(), "TransacoesVarejo.txt", "|"))
            using (var leitor = new StreamReader(arquivo.Conteudo))
                return new ArquivoExportacao(arquivo.Nome, leitor.ReadToEnd());
        }
    }

    public class TransacaoVarejoExportacaoMap : ClassMap<TransacaoVarejo>
    {
        public TransacaoVarejoExportacaoMap()
        {
            Map(t => t.Nome).Index(0);
            Map(t => t.Abreviatura).Index(1);
            // ConvertUsing replaces CsvHelper's default enum conversion. The CFOP is cast to int
            // and written as its number, so a member with value 5102 goes out as "5102" rather
            // than as its name.
            Map(t => t.CFOP).Index(2).ConvertUsing(t => ((int)t.CFOP).ToString());
            // Cst and Csosn use CsvHelper's default conversion.
            Map(t => t.Cst).Index(3);
            Map(t => t.Csosn).Index(4);
        }
    }
}

/*
 * Reads every consumer from the repository and has the report generator write them with
 * ConsumidorExportacaoMap into Consumidores.txt. The produced stream is then read back into a
 * string and returned in an ArquivoExportacao. The map fixes the column order, and the address
 * columns reach through Endereco into its nested Municipio and Pais.
 */
using System.IO;
using Belririx.EDocsPack.CSV.Relatorio;
using CsvHelper.Configuration;
using PontoDeVenda.Dominio.Consumidores;
using PontoDeVenda.Dominio.ExportacaoArquivos;

namespace PontoDeVenda.Executor.Servicos.Exportacoes.Consumidores
{
    /// <summary>
    /// Exports every consumer with the address ('|', header line); a missing address leaves its
    /// columns empty.
    /// </summary>
    public class ServicoExportacaoConsumidor : IServicoExportacao
    {
        private readonly IRepositorioConsumidor repositorioConsumidor;
        private readonly IGeradorRelatorioCSV geradorRelatorioCSV;

        public ServicoExportacaoConsumidor(IRepositorioConsumidor repositorioConsumidor, IGeradorRelatorioCSV geradorRelatorioCSV)
        {
            this.repositorioConsumidor = repositorioConsumidor;
            this.geradorRelatorioCSV = geradorRelatorioCSV;
        }

        public ArquivoExportacao Exportar()
        {
            // The generated file and the reader are both disposed once ReadToEnd has copied the
            // content, so only the name and the text leave this method.
            using (var arquivo = geradorRelatorioCSV.GerarRelatorio<ConsumidorExportacaoMap, Consumidor>(repositorioConsumidor.BuscarTodos(), "Consumidores.txt", "|"))
            using (var leitor = new StreamReader(arquivo.Conteudo))
                return new ArquivoExportacao(arquivo.Nome, leitor.ReadToEnd());
        }
    }

    public class ConsumidorExportacaoMap : ClassMap<Consumidor>
    {
        public ConsumidorExportacaoMap()
        {
            Map(c => c.Nome).Index(0);
            Map(c => c.CpfCnpj).Index(1);
            Map(c => c.IdEstrangeiro).Index(2);
            Map(c => c.Email).Index(3);
            Map(c => c.Telefone).Index(4);
            // The nested members get explicit names. Without them, CsvHelper would head
            // Municipio.Nome and Pais.Nome by their member name, which the consumer's own Nome
            // column already uses.
            Map(c => c.Endereco.Logradouro).Name("Logradouro").Index(5);
            Map(c => c.Endereco.Numero).Name("Numero").Index(6);
            Map(c => c.Endereco.Complemento).Name("Complemento").Index(7);
            Map(c => c.Endereco.Bairro).Name("Bairro").Index(8);
            Map(c => c.Endereco.CEP).Name("CEP").Index(9);
            Map(c => c.Endereco.Municipio.Nome).Name("Municipio").Index(10);
            Map(c => c.Endereco.Estado).Name("Estado").Index(11);
            Map(c => c.Endereco.Pais.Nome).Name("Pais").Index(12);
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using CsvHelper;

namespace Varejo.Csv.Leitura
{
    public interface ILeitorCsv<T>
    {
        IList<T> LerArquivo(Stream arquivo);
    }

    /// <summary>
    /// Reads a delimited text file with a header line into records of T, whose columns are mapped by
    /// CsvHelper (by name, or by position where T marks it). Quotes are plain characters.
    /// </summary>
    public class LeitorCsv<T> : ILeitorCsv<T>
    {
        private readonly char separador;

        public LeitorCsv(char separador)
        {
            this.separador = separador;
        }

        public IList<T> LerArquivo(Stream arquivo)
        {
            using (var streamReader = new StreamReader(arquivo))
            using (var csvReader = new CsvReader(streamReader))
            {
                csvReader.Configuration.Delimiter = separador.ToString();
                csvReader.Configuration.IgnoreQuotes = true;
                return csvReader.GetRecords<T>().ToList();
            }
        }
    }
}

/*
 * Turns a sequence of entities into an in-memory CSV file and wraps its bytes in an Arquivo with
 * the given name. A CsvWriter writes through a StreamWriter into a MemoryStream, taking its
 * columns from the registered ClassMap type. A header row comes first, then one row per entity, so
 * an empty sequence yields a header-only file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using CsvHelper;
using CsvHelper.Configuration;

using Belririx.Core.Constante;
using Belririx.Core.Dominio.Servicos;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;

namespace Belririx.EDocsPack.CSV.Relatorio
{
    public class GeradorRelatorioCSV : IGeradorRelatorioCSV
    {
        public Arquivo GerarRelatorio<TCsvClassMap, TEntidade>(IEnumerable<TEntidade> listaEntidadeCsv,
            String nomeRelatorioCsv,
            String delimitador = ";",
            CultureInfo cultureInfo = null,
            Encoding encoding = null)
            where TCsvClassMap : ClassMap<TEntidade>
        {
            // A null encoding falls back to UTF-8.
            encoding = encoding ?? Encoding.UTF8;

            using (MemoryStream memoryStreamCsv = new MemoryStream())
            {
                using (StreamWriter streamWriterCsv = new StreamWriter(memoryStreamCsv, encoding))
                {
                    using (CsvWriter csvWriter = new CsvWriter(streamWriterCsv))
                    {
                        csvWriter.Configuration.Delimiter = delimitador;
                        csvWriter.Configuration.CultureInfo = cultureInfo ?? Constantes.CulturePtBR;

                        // Registered before WriteHeader so the header follows the map's columns.
                        csvWriter.Configuration.RegisterClassMap<TCsvClassMap>();
                        csvWriter.WriteHeader<TEntidade>();
                        // Ends the header row, which WriteHeader leaves open.
                        csvWriter.NextRecord();

                        foreach (TEntidade entidadeCsv in listaEntidadeCsv)
                        {
                            csvWriter.WriteRecord<TEntidade>(entidadeCsv);
                            csvWriter.NextRecord();
                        }

                        // Without this flush, ToArray could miss text still buffered in the
                        // StreamWriter.
                        streamWriterCsv.Flush();

                        // ToArray copies the bytes, so the result stays valid after the streams
                        // are disposed.
                        return new Arquivo(nomeRelatorioCsv, memoryStreamCsv.ToArray());
                    }
                }
            }
        }
    }
}

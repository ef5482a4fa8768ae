using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace PontoDeVenda.Dominio.ExportacaoArquivos
{
    /// <summary>
    /// Packs the files into a zip, each under its own name, in UTF-8; no files gives null.
    /// </summary>
    internal class ExportadorArquivos : IExportadorArquivos
    {
        public byte[] Exportar(IEnumerable<ArquivoExportacao> arquivosExportacao)
        {
            // No files gives null: the export routes then answer with their "nothing found" page.
            if (!arquivosExportacao.Any())
                return null;

            using (var memoria = new MemoryStream())
            {
                using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
                {
                    foreach (var arquivo in arquivosExportacao)
                    {
                        using (var escritor = new StreamWriter(zip.CreateEntry(arquivo.Nome).Open(), Encoding.UTF8))
                            escritor.Write(arquivo.Conteudo);
                    }
                }

                return memoria.ToArray();
            }
        }
    }
}

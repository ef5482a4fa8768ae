/*
 * Contract that packs a set of export files into a single byte array.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Dominio.ExportacaoArquivos
{
    public interface IExportadorArquivos
    {
        byte[] Exportar(IEnumerable<ArquivoExportacao> arquivosExportacao);
    }
}

/*
 * Carries the exported documents as the bytes of one compressed file.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.ExportacaoXmls
{
    public class ExportacaoXmlsResponse
    {        
        public byte[] ConteudoArquivoCompactado { get; set; }
    }
}

/*
 * Identifies the sale whose PDF is requested.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.GeracaoPdfs
{
    public class GerarPdfRequestModel
    {
        [Required]
        public long IdVenda { get; set; }
    }   
}

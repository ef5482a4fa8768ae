/*
 * Holds a company logo as raw file bytes together with the MIME type needed to serve them.
 */
namespace PontoDeVenda.Executor.Models.Empresa
{
    public class LogoEmpresaModel
    {
        public byte[] ConteudoArquivo { get; set; }
        public string MimeType { get; set; }
    }
}

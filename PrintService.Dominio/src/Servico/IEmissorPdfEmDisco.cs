namespace PrintService.Dominio.Servico
{
    /// <summary>
    /// Saves the PDF to the destination folder.
    /// </summary>
    public interface IEmissorPdfEmDisco : IEmissorPdf
    {
    }
}

namespace PrintService.Dominio.Servico
{
    /// <summary>
    /// Sends the PDF to a printer.
    /// </summary>
    public interface IEmissorPdfImpressora : IEmissorPdf
    {
    }
}

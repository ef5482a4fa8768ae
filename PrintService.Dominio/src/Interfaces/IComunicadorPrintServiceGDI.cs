namespace PrintService.Dominio.Interfaces
{
    /// <summary>
    /// Sends a GDI document to a print service.
    /// </summary>
    public interface IComunicadorPrintServiceGDI : IComunicadorImpressora
    {
    }
}

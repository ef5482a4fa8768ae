namespace PrintService.Dominio.Interfaces
{
    /// <summary>
    /// Sends a GDI document to an installed printer.
    /// </summary>
    public interface IComunicadorImpressoraGDI : IComunicadorImpressora
    {
    }
}

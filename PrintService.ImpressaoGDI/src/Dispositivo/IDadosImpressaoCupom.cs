namespace PrintService.ImpressaoGDI.Dispositivo
{
    /// <summary>
    /// Marks the data a receipt layout prints.
    /// </summary>
    public interface IDadosImpressaoCupom
    {
    }
}

namespace PontoDeVenda.Dominio.Impressao
{
    /// <summary>
    /// NaoImprimir = 0 is the default, so nothing prints unless thermal printing is chosen.
    /// </summary>
    public enum FormaImpressao
    {
        NaoImprimir = 0,

        Termica = 1,

        // Names the callers use for the same two forms: every "no printer" form is NaoImprimir and
        // the carnê form prints on the thermal printer.
        NaoImprime = NaoImprimir,
        NaoDefinida = NaoImprimir,
        NotaFiscalConsumidor = NaoImprimir,
        Carne = Termica
    }
}

namespace PontoDeVenda.Dominio.Impressao
{
    /// <summary>
    /// NaoImprimir = 0 is the default, so nothing prints unless thermal printing is chosen.
    /// </summary>
    public enum FormaImpressao
    {
        NaoImprimir = 0,

        Termica = 1
    }
}

namespace PontoDeVenda.Dominio.Enums
{
    /// <summary>
    /// Whether the item value makes up the note total (indTot); the value is the code sent on the
    /// note.
    /// </summary>
    public enum ComposicaoValorNaNota
    {
        ValorTotalBrutoBuscadoDentroXML = 1
    }
}

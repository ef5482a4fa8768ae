namespace PontoDeVenda.Dominio.Enums
{
    /// <summary>
    /// Purpose of the note (finNFe); the value is the code sent on the note.
    /// </summary>
    public enum FinalidadeEmissaoNota
    {
        Normal = 1
    }
}

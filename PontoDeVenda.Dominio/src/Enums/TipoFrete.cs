namespace PontoDeVenda.Dominio.Enums
{
    /// <summary>
    /// Freight mode (modFrete); the value is the code sent on the note.
    /// </summary>
    public enum TipoFrete
    {
        SemCobranaFrete = 9
    }
}

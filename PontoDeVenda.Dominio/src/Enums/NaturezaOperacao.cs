namespace PontoDeVenda.Dominio.Enums
{
    /// <summary>
    /// Note type (tpNF); the value is the code sent on the note.
    /// </summary>
    public enum NaturezaOperacao
    {
        Saida = 1
    }
}

namespace PontoDeVenda.Dominio.Enums
{
    /// <summary>
    /// Payment term (indPag); the value is the code sent on the note.
    /// </summary>
    public enum IndicadorFormaPagamento
    {
        Vista = 0,
        Prazo = 1
    }
}

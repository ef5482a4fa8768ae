namespace PontoDeVenda.Dominio.Enums
{
    /// <summary>
    /// Final-consumer flag (indFinal); the value is the code sent on the note.
    /// </summary>
    public enum ConsumidorFinal
    {
        Sim = 1
    }
}

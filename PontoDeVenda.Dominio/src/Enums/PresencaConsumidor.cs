namespace PontoDeVenda.Dominio.Enums
{
    /// <summary>
    /// Buyer presence (indPres); the value is the code sent on the note.
    /// </summary>
    public enum PresencaConsumidor
    {
        OperacaoPresencial = 1
    }
}

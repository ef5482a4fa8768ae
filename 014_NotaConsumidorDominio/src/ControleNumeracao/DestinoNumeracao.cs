namespace NotaConsumidor.Dominio.ControleNumeracao {
    /// <summary>
    /// Both values are nonzero, so default(DestinoNumeracao) matches neither.
    /// </summary>
    public enum DestinoNumeracao
    {
        DeveReutilizarNumero = 1,
        NaoDeveReutilizarNumero = 2
    }
}

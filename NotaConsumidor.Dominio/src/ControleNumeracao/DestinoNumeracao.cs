namespace NotaConsumidor.Dominio.ControleNumeracao {
    /// <summary>
    /// Both values are nonzero, so default(DestinoNumeracao) matches neither.
    /// </summary>
    public enum DestinoNumeracao
    {
        DeveReutilizarNumero = 1,
        NaoDeveReutilizarNumero = 2,

        // Names the emission workflows (SeraLiberado/Utilizado) and the SEFAZ reply
        // (Invalidacao/Autorizacao) use for the same two values.
        SeraLiberado = DeveReutilizarNumero,
        Invalidacao = DeveReutilizarNumero,
        Utilizado = NaoDeveReutilizarNumero,
        Autorizacao = NaoDeveReutilizarNumero
    }
}

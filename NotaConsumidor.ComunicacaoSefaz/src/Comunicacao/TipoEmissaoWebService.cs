namespace NotaConsumidor.ComunicacaoSefaz.Comunicacao
{
    /// <summary>
    /// Which server answers: the state's own (Regular) or one of the two backup servers.
    /// </summary>
    public enum TipoEmissaoWebService
    {
        Regular = 1,
        SVCAN = 2,
        SVCRS = 3
    }
}

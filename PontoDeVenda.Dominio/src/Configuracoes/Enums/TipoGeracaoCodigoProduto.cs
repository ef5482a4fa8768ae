namespace PontoDeVenda.Dominio.Configuracoes.Enums
{
    /// <summary>
    /// How product codes are produced: typed by the user or generated.
    /// </summary>
    public enum TipoGeracaoCodigoProduto
    {
        Manual,
        Automatico,

        // Name the product import uses for Automatico.
        Automatica = Automatico
    }
}

namespace PontoDeVenda.Dominio.Impressao
{
    /// <summary>
    /// Serial stop bits. The numbers start at 1.
    /// </summary>
    public enum TipoBitParada
    {
        Um = 1,
        UmEMeio = 2,
        Dois = 3,

        // Name the receipt printer uses for Um.
        UM = Um
    }
}

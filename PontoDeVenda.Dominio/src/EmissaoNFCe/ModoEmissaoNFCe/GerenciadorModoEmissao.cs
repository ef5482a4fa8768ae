namespace PontoDeVenda.Dominio.EmissaoNFCe.ModoEmissaoNFCe
{
    /// <summary>
    /// Emission always may fall back to offline contingency.
    /// </summary>
    internal class GerenciadorModoEmissao : IGerenciadorModoEmissao
    {
        public ModoEmissao ObterModoEmissao()
        {
            return ModoEmissao.OnlineComContingencia;
        }
    }
}

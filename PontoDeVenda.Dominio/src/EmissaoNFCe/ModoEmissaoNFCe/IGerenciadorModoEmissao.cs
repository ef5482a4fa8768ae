/*
 * Reports the current emission mode; OnlineComContingencia is ModoEmissao's default value 0.
 */
namespace PontoDeVenda.Dominio.EmissaoNFCe.ModoEmissaoNFCe
{
    public interface IGerenciadorModoEmissao
    {
        ModoEmissao ObterModoEmissao();
    }

    public enum ModoEmissao
    {
        OnlineComContingencia,
        Online
    }
}

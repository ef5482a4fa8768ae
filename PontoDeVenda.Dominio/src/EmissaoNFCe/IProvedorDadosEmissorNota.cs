/*
 * Contract that supplies the issuer data used when building consumer notes.
 */
namespace PontoDeVenda.Dominio.EmissaoNFCe
{
    public interface IProvedorDadosEmissorNota
    {
        IDadosEmissorNota ObterDadosEmissor();
    }
}

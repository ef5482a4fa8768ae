/*
 * Contract that emails sale information to the sale's recipient, driven by a command.
 */
namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    public interface IEnviadorEmailVenda
    {
        void EnviarEmailParaODestinarioDaVenda(ComandoEnviarEmailComInformacoesVenda comando);
    }
}

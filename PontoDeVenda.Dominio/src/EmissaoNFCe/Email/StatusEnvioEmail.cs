/*
 * Email send status. NaoSeAplica is 0, so a default, unset value reads as not applicable.
 */
namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    public enum StatusEnvioEmail
    {
        NaoSeAplica = 0,
        Pendente = 1,
        EnviadoComSucesso = 2,
        FalhaNoEnvio = 3
    }
}

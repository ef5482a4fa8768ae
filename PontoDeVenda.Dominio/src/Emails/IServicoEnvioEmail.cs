/*
 * Email-sending contract over the aliased EmailEnvio type; unlike its EmissaoNFCe namesake, it
 * returns no result.
 */
using Email = Belririx.Email.Entidades.EmailEnvio;

namespace PontoDeVenda.Dominio.Emails
{
    public interface IServicoEnvioEmail
    {
        void EnviarEmail(Email email);
    }
}

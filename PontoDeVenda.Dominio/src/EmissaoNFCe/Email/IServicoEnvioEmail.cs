/*
 * Email-sending contract that reports the outcome of each send as a bool.
 */
using Belririx.Email.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    public interface IServicoEnvioEmail
    {
        bool Enviar(EmailEnvio email);
    }
}

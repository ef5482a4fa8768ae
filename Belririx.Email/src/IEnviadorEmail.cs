/*
 * Defines sending from preset sender settings: one call takes a ready EmailEnvio and another sends
 * it without waiting. The rest build the message from one or many recipients and from zero, one or
 * many attachment file paths.
 */
namespace Belririx.Email
{
    using System.Collections.Generic;
    using Belririx.Email.Entidades;

    public interface IEnviadorEmail
    {
        void EnviarEmail(EmailEnvio emailEnvio);
        void EnviarEmailAssincrono(EmailEnvio emailEnvio);
        void EnviarEmail(string destinatario, string tituloMensagem, string corpoMensagem);
        void EnviarEmail(string destinatario, string tituloMensagem, string corpoMensagem, string caminhoAnexo);
        void EnviarEmail(IList<string> destinatarios, string tituloMensagem, string corpoMensagem);
        void EnviarEmail(IList<string> destinatarios, string tituloMensagem, string corpoMensagem, string caminhoAnexo);
        void EnviarEmail(IList<string> destinatarios, string tituloMensagem, string corpoMensagem, IList<string> caminhoAnexos);
    }
}

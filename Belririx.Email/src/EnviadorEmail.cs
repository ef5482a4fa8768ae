/*
 * Turns the EnviarEmail overloads into one EmailEnvio and passes it to the injected client along
 * with the sender settings stored at construction. Every overload that takes strings or paths ends
 * in the one that takes a list of paths. That overload loads each path as an AnexoEmail and builds
 * a plain-text EmailEnvio with no CC or Bcc. It then calls EnviarEmail(EmailEnvio). Both
 * EmailEnvio entry points check the sender before calling the client.
 */
namespace Belririx.Email
{
    using System.Collections.Generic;
    using Belririx.Core.Exceptions.BelririxCommons.Email;
    using Belririx.Email.Entidades;

    /// <summary>
    /// Holds the sender settings and hands every send to IBelririxSmtpClient, choosing the SSL or
    /// plain path from habilitarSsl.
    /// </summary>
    public class EnviadorEmail : IEnviadorEmail
    {
        /// <summary>
        /// BelririxSmtpClient also uses this address as the SMTP user name.
        /// </summary>
        private readonly string enderecoEmail;
        private readonly string nomeEmail;
        private readonly string senha;
        private readonly string host;
        private readonly int porta;
        private readonly bool habilitarSsl;
        private readonly IBelririxSmtpClient belririxSmtpClient;

        public EnviadorEmail(string enderecoEmail, string nomeEmail, string senha, string host, int porta, bool habilitarSsl, IBelririxSmtpClient belririxSmtpClient)
        {
            this.enderecoEmail = enderecoEmail;
            this.nomeEmail = nomeEmail;
            this.senha = senha;
            this.host = host;
            this.porta = porta;
            this.habilitarSsl = habilitarSsl;
            this.belririxSmtpClient = belririxSmtpClient;
        }

        public virtual void EnviarEmail(string destinatario, string tituloMensagem, string corpoMensagem)
        {
            // An empty path list means no attachments, but the call still goes through the path
            // overload so every send takes the same route.
            EnviarEmail(new List<string> { destinatario }, tituloMensagem, corpoMensagem, new List<string>());
        }

        public virtual void EnviarEmail(string destinatario, string tituloMensagem, string corpoMensagem, string caminhoAnexo)
        {
            EnviarEmail(new List<string> { destinatario }, tituloMensagem, corpoMensagem, new List<string> { caminhoAnexo });
        }

        public virtual void EnviarEmail(IList<string> destinatarios, string tituloMensagem, string corpoMensagem)
        {
            EnviarEmail(destinatarios, tituloMensagem, corpoMensagem, new List<string>());
        }

        public virtual void EnviarEmail(IList<string> destinatarios, string tituloMensagem, string corpoMensagem, string caminhoAnexo)
        {
            EnviarEmail(destinatarios, tituloMensagem, corpoMensagem, new List<string> { caminhoAnexo });
        }

        public virtual void EnviarEmail(IList<string> destinatarios, string tituloMensagem, string corpoMensagem, IList<string> caminhoAnexos)
        {
            var anexos = new List<IAnexoEmail>();

            // Each file is read now, so a missing file or a null path throws before the sender
            // check or any network work. A null list also throws here.
            foreach (string anexo in caminhoAnexos)
            {
                anexos.Add(new AnexoEmail(anexo));
            }

            // This constructor sets HTML to false and leaves CC and Bcc null; pass an EmailEnvio
            // directly to use them.
            var emailEnvio = new EmailEnvio(destinatarios, tituloMensagem, corpoMensagem, anexos);
            EnviarEmail(emailEnvio);
        }

        public void EnviarEmail(EmailEnvio emailEnvio)
        {
            // The sender check comes first, so a missing address or name fails without contacting
            // the server.
            ValidarInformacoesRemetente();

            if (habilitarSsl)
            {
                belririxSmtpClient.EnviarSSL(enderecoEmail, nomeEmail, host, porta, senha, emailEnvio);
            }
            else
            {
                belririxSmtpClient.Enviar(enderecoEmail, nomeEmail, host, porta, senha, emailEnvio);
            }
        }

        /// <summary>
        /// This mirrors EnviarEmail but uses the client's async methods, which return before
        /// delivery finishes.
        /// </summary>
        public void EnviarEmailAssincrono(EmailEnvio emailEnvio)
        {
            ValidarInformacoesRemetente();

            if (habilitarSsl)
            {
                belririxSmtpClient.EnviarSSLAssincrono(enderecoEmail, nomeEmail, host, porta, senha, emailEnvio);
            }
            else
            {
                belririxSmtpClient.EnviarAssincrono(enderecoEmail, nomeEmail, host, porta, senha, emailEnvio);
            }
        }

        private void ValidarInformacoesRemetente()
        {
            // Only the address and display name are required; an empty password, host or port of
            // zero reaches the SMTP client unchecked.
            if (string.IsNullOrEmpty(enderecoEmail) || string.IsNullOrEmpty(nomeEmail))
            {
                throw new RemetenteEmailNaoInformadoException();
            }
        }
    }
}

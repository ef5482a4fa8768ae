/*
 * Builds a System.Net.Mail message from an EmailEnvio and sends it over SMTP. The four public
 * methods differ only in the SSL and async flags they pass to the private Enviar. Enviar copies
 * the body, sender, subject and HTML flag, adds recipients through MontarDestinatarios, adds
 * attachments, then authenticates with the sender address and password. AdicionarDestinatario
 * splits each recipient entry on ';' and ','. An address the collection rejects with
 * FormatException is logged and skipped, so one bad address does not stop the whole send.
 */
namespace Belririx.Email
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Mail;
    using Belririx.Core.Extensions;
    using Belririx.Email.Entidades;
    using log4net;

    public class BelririxSmtpClient : IBelririxSmtpClient
    {
        /// <summary>
        /// The logger is named after the declaring type through reflection; here it only records
        /// skipped recipients.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public void Enviar(string enderecoEmail, string nomeEmail, string host, int porta, string senha, EmailEnvio emailEnvio)
        {
            Enviar(enderecoEmail, nomeEmail, host, porta, senha, false, emailEnvio, false);
        }

        public void EnviarSSL(string enderecoEmail, string nomeEmail, string host, int porta, string senha, EmailEnvio emailEnvio)
        {
            Enviar(enderecoEmail, nomeEmail, host, porta, senha, true, emailEnvio, false);
        }

        public void EnviarSSLAssincrono(string enderecoEmail, string nomeEmail, string host, int porta, string senha, EmailEnvio emailEnvio)
        {
            Enviar(enderecoEmail, nomeEmail, host, porta, senha, true, emailEnvio, true);
        }

        public void EnviarAssincrono(string enderecoEmail, string nomeEmail, string host, int porta, string senha, EmailEnvio emailEnvio)
        {
            Enviar(enderecoEmail, nomeEmail, host, porta, senha, false, emailEnvio, true);
        }

        private void Enviar(string enderecoEmail, string nomeEmail, string host, int porta, string senha, bool habilitarSsl, EmailEnvio emailEnvio, bool enviarAssincrono)
        {
            var message = new MailMessage
            {
                Body = emailEnvio.CorpoDaMensagem,
                From = new MailAddress(enderecoEmail, nomeEmail),
                Subject = emailEnvio.Assunto,
                IsBodyHtml = emailEnvio.ContemConteudoHtml
            };

            MontarDestinatarios(emailEnvio, message);

            if (emailEnvio.Anexos != null)
            {
                foreach (IAnexoEmail anexoEmail in emailEnvio.Anexos)
                {
                    // For NaoDefinido the name-only Attachment constructor is used; any other
                    // value passes ObterValorString of the enum as the media type.
                    Attachment attachment = anexoEmail.TipoArquivo != Email.Enum.TipoArquivo.NaoDefinido ? new Attachment(anexoEmail.Arquivo, anexoEmail.Nome, anexoEmail.TipoArquivo.ObterValorString()) : new Attachment(anexoEmail.Arquivo, anexoEmail.Nome);

                    message.Attachments.Add(attachment);
                }
            }

            // The sender address doubles as the SMTP user name here, whereas ValidadorEmail takes
            // the login and the address separately.
            var smtpClient = new SmtpClient(host, porta)
            {
                Credentials = new NetworkCredential(enderecoEmail, senha),
                EnableSsl = habilitarSsl
            };

            if (enviarAssincrono)
            {
                // SendAsync returns before delivery, with the subject as the user token; failures
                // are not thrown back to the caller of this method.
                smtpClient.SendAsync(message, emailEnvio.Assunto);
            }
            else
            {
                // Send blocks until the server accepts or rejects the message, and SMTP failures
                // propagate to the caller.
                smtpClient.Send(message);
            }
        }

        private void MontarDestinatarios(EmailEnvio emailEnvio, MailMessage message)
        {
            // The subject is passed only so the warning log can name the message whose recipient
            // was dropped.
            AdicionarDestinatario(emailEnvio.DestinatariosPara, emailEnvio.Assunto, x => message.To.Add(x));
            AdicionarDestinatario(emailEnvio.DestinatariosComCopia, emailEnvio.Assunto, x => message.CC.Add(x));
            AdicionarDestinatario(emailEnvio.DestinatariosComCopiaOculta, emailEnvio.Assunto, x => message.Bcc.Add(x));
        }

        private void AdicionarDestinatario(IEnumerable<string> destinatarios, string assunto, Action<string> acaoAdicionarEmail)
        {
            if (destinatarios == null)
            {
                return;
            }

            foreach (string destinatario in destinatarios)
            {
                if (!string.IsNullOrEmpty(destinatario))
                {
                    string[] emails = destinatario.Split(";,".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    foreach (string email in emails)
                    {
                        // Only FormatException is caught, so any other exception from adding an
                        // address still aborts the send.
                        try
                        {
                            acaoAdicionarEmail(email);
                        }
                        catch (FormatException)
                        {
                            this.logger.WarnFormat("Destinatário {0} é inválido e não irá receber o e-mail com assunto {1}", email, assunto);
                        }
                    }
                }
            }
        }
    }
}

/*
 * Sends one prepared e-mail over SMTP, using the sender account from the stored e-mail
 * configuration. Every outcome is turned into a boolean, so callers such as the scheduled-queue
 * executor decide what to do with a failure and never see an exception from the send itself.
 */
using System;
using System.Reflection;
using Belririx.Core.Dominio.Servicos.Criptografia;
using Belririx.Email;
using Belririx.Email.Entidades;
using log4net;
using PontoDeVenda.Dominio.Configuracoes;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    /// <summary>
    /// Sends through the configured SMTP server. False when there is no e-mail configuration or
    /// the server refused the message.
    /// </summary>
    internal class ServicoEnvioEmail : IServicoEnvioEmail
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IRepositorioConfiguracaoEmail repositorioConfiguracaoEmail;
        private readonly IBelririxSmtpClient belririxSmtpClient;

        public ServicoEnvioEmail(IRepositorioConfiguracaoEmail repositorioConfiguracaoEmail, IBelririxSmtpClient belririxSmtpClient)
        {
            this.repositorioConfiguracaoEmail = repositorioConfiguracaoEmail;
            this.belririxSmtpClient = belririxSmtpClient;
        }

        public bool Enviar(EmailEnvio email)
        {
            // The configuration is read on every send, so an edited SMTP account takes effect on
            // the next e-mail.
            var configuracao = repositorioConfiguracaoEmail.ObterConfiguracaoEmailAtual();
            if (configuracao == null)
                return false;

            try
            {
                // The stored password is decrypted only here, just before use. A new sender is
                // built on each call around the one injected SMTP client.
                new EnviadorEmail(configuracao.EmailRemetente, configuracao.NomeRemetente, CryptHelper.Descriptografar(configuracao.SenhaSmtp),
                    configuracao.UriServidorSmtp, configuracao.PortaSmtp, configuracao.UsaSsl, belririxSmtpClient).EnviarEmail(email);
                return true;
            }
            catch (Exception e)
            {
                // Any exception, whether from decryption, connection or rejection, is logged with
                // its details and reported only as false.
                logger.Error("Não foi possível enviar o e-mail.", e);
                return false;
            }
        }
    }
}

/*
 * Checks SMTP settings by actually sending a test message from the configured sender to that same
 * address, and turns SMTP failures into the application's own error type. Only SmtpException is
 * translated; any other exception from the send reaches the caller unchanged. A normal return
 * means the server accepted the message.
 */
using System.Net.Mail;
using Belririx.Email;
using Varejo.Core.Excecoes;

namespace Varejo.Core.Email
{
    public class TestadorConexaoSmtp : ITestadorConexaoSmtp
    {
        /// <summary>
        /// Testa a conexão com um email
        /// </summary>
        /// <param name="dadosEmail">Email a ser testado</param>
        public void TestarConexao(IDadosEmail dadosEmail)
        {
            try
            {
                EnviarEmailDeTeste(dadosEmail);
            }
            catch (SmtpException ex)
            {
                LancarErroVarejo(ex);
            }
        }

        private static void EnviarEmailDeTeste(IDadosEmail dadosEmail)
        {
            var belririx = new BelririxSmtpClient();
            var enviadorEmail = new EnviadorEmail(dadosEmail.EmailRemetente, dadosEmail.NomeRemetente,
                                                   dadosEmail.SenhaSmtp, dadosEmail.UriServidorSmtp,
                                                   dadosEmail.PortaSmtp, dadosEmail.UsaSsl, belririx);

            enviadorEmail.EnviarEmail(dadosEmail.EmailRemetente,
                "Testes de configuração de email do software de Varejo.",
                "Esta é uma mensagem enviada pelo galnovan varejo para testar a configuração de email. Parabéns, a configuração foi efetuada com sucesso.");
        }

        /// <summary>
        /// Always throws. MustIssueStartTlsFirst is reported as invalid credentials (80014), and
        /// every other SMTP status as server not found (80013). The original exception is kept as
        /// the inner exception.
        /// </summary>
        private static void LancarErroVarejo(SmtpException ex)
        {
            if (ex.StatusCode == SmtpStatusCode.MustIssueStartTlsFirst)
                throw new ErroVarejoException(ErrosVarejo.ConfiguracaoPDV.CredenciaisSmtpInvalidas(), ex);

            throw new ErroVarejoException(ErrosVarejo.ConfiguracaoPDV.NaoFoiPossivelLocalizarServidorSmtp(), ex);
        }
    }
}

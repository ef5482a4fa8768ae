/*
 * Tests SMTP settings by actually sending a message. AnalisadorCredencialEmail splits the user
 * string into an address and a login. The login and password authenticate, and a test message goes
 * from the address to itself. Any exception gives false, so the reason for a failure is not
 * reported.
 */
namespace Belririx.Email
{
    using System;
    using System.Net;
    using System.Net.Mail;

    public class ValidadorEmail : IValidadorEmail
    {
        private readonly AnalisadorCredencialEmail analisadorCredencialEmail;

        public ValidadorEmail(AnalisadorCredencialEmail analisadorCredencialEmail)
        {
            this.analisadorCredencialEmail = analisadorCredencialEmail;
        }

        public bool ValidarEmail(string host, int porta, string usuario, string senha, bool ssl = false)
        {
            CredencialEmail credencial = this.analisadorCredencialEmail.Analisar(usuario);

            var smtpClient = new SmtpClient(host, porta)
            {
                EnableSsl = ssl,
                Credentials = new NetworkCredential(credencial.Login, senha)
            };

            try
            {
                smtpClient.Send(credencial.Address, credencial.Address, "Teste de email", "Email de teste para configuração do usuário no sistema.");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

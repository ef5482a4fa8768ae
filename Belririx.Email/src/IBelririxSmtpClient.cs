/*
 * Provides four send operations that take the sender address, display name, host, port, password
 * and message. They differ only in whether SSL is enabled and whether the call waits for delivery.
 * EnviadorEmail chooses among them.
 */
namespace Belririx.Email
{
    using Belririx.Email.Entidades;

    public interface IBelririxSmtpClient
    {
        void Enviar(string enderecoEmail, string nomeEmail, string host, int porta, string senha, EmailEnvio emailEnvio);
        void EnviarSSL(string enderecoEmail, string nomeEmail, string host, int porta, string senha, EmailEnvio emailEnvio);
        void EnviarSSLAssincrono(string enderecoEmail, string nomeEmail, string host, int porta, string senha, EmailEnvio emailEnvio);
        void EnviarAssincrono(string enderecoEmail, string nomeEmail, string host, int porta, string senha, EmailEnvio emailEnvio);
    }
}

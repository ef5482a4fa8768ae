/*
 * Checks whether the given SMTP settings and credentials can send a message.
 */
namespace Belririx.Email
{
    public interface IValidadorEmail
    {
        bool ValidarEmail(string host, int porta, string usuario, string senha, bool ssl = false);
    }
}

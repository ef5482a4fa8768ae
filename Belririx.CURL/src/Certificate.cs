/*
 * Holds a certificate in three forms (raw bytes, a password string and the loaded
 * X509Certificate2), all fixed by the constructor. Requests use the X509Certificate2 to name
 * cached files by thumbprint and to export PEM.
 */
using System.Security.Cryptography.X509Certificates;

namespace Belririx.CURL
{
    public class Certificate
    {
        public byte[] CertificadoRaw { get; }
        public string Senha { get; }
        public X509Certificate2 Certificado { get; }

        public Certificate(
            byte[] certificadoRaw,
            string senha,
            X509Certificate2 certificado)
        {
            CertificadoRaw = certificadoRaw;
            Senha = senha;
            Certificado = certificado;
        }
    }
}

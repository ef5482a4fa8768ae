using System.Security.Cryptography.X509Certificates;

namespace Belririx.Certificado.Dominio.ObjetosDeValor
{
    /// <summary>
    /// A1 certificate as the SEFAZ transport uses it: the loaded certificate for the client
    /// certificate and the PFX bytes with their password for the cURL path.
    /// </summary>
    public interface ICertificado
    {
        X509Certificate2 CertificadoExposto { get; }

        byte[] Bytes { get; }

        string Senha { get; }
    }
}

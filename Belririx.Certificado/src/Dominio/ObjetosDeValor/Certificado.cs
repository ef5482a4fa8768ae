using System;
using System.Security.Cryptography.X509Certificates;

namespace Belririx.Certificado.Dominio.ObjetosDeValor
{
    /// <summary>
    /// A1 certificate read from its PFX bytes. A wrong password or bytes that are not a PKCS#12
    /// file throw CryptographicException here. The key is exportable because the cURL path writes
    /// it out as PEM.
    /// </summary>
    public class Certificado : ICertificado
    {
        public Certificado(byte[] pfx, string senha)
        {
            Bytes = pfx;
            Senha = senha;
            CertificadoExposto = new X509Certificate2(pfx, senha, X509KeyStorageFlags.Exportable);
        }

        public X509Certificate2 CertificadoExposto { get; private set; }

        public byte[] Bytes { get; private set; }

        public string Senha { get; private set; }

        public DateTime DataVencimento
        {
            get { return CertificadoExposto.NotAfter; }
        }
    }
}

/*
 * Checks a certificate file and password before they are stored. Each failed check throws an
 * ErroVarejoException carrying its own specific error, and a certificate that passes returns
 * normally.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using PontoDeVenda.Dominio.EmpresaEmissora;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Dominio.Certificados
{
    /// <summary>
    /// The file must open with the password, carry its private key and, once the company is
    /// registered, belong to the company's CNPJ (the e-CNPJ subject ends in ":CNPJ").
    /// </summary>
    internal class ValidadorCertificado : IValidadorCertificado
    {
        private readonly IRepositorioEmpresa repositorioEmpresa;

        public ValidadorCertificado(IRepositorioEmpresa repositorioEmpresa)
        {
            this.repositorioEmpresa = repositorioEmpresa;
        }

        public void ValidarCertificado(byte[] byteArrayCertificado, string senha)
        {
            X509Certificate2 certificado;
            try
            {
                // A wrong password or an unreadable file both surface as CryptographicException.
                // Both are reported as the invalid-password error.
                certificado = new X509Certificate2(byteArrayCertificado, senha, X509KeyStorageFlags.Exportable);
            }
            catch (CryptographicException)
            {
                throw new ErroVarejoException(ErrosVarejo.ConfiguracaoPDV.SenhaInvalidaParaCertificadoDigital());
            }

            // A file that opens but has no private key is rejected as inconsistent.
            if (!certificado.HasPrivateKey)
                throw new ErroVarejoException(ErrosVarejo.ConfiguracaoPDV.CertificadoDigitalInconsistente());

            var empresa = repositorioEmpresa.ObterEmpresa();
            // The first run of 14 digits after a colon in the subject is taken. For example, a
            // subject ending in "NOME:12345678000190" yields 12345678000190.
            var cnpjCertificado = Regex.Match(certificado.Subject, @":(\d{14})");
            // The CNPJ check is skipped when no company is registered or when the subject has no
            // such number. Comparing as long ignores leading zeros, so "01234567000189" matches a
            // Cnpj of 1234567000189.
            if (empresa != null && cnpjCertificado.Success && long.Parse(cnpjCertificado.Groups[1].Value) != empresa.Cnpj)
                throw new ErroVarejoException(ErrosVarejo.ConfiguracaoPDV.CnpjCertificadoDigitalDifereCnpjEmpresa());
        }
    }
}

/*
 * Converts an X509Certificate2 into the two PEM byte arrays that libcurl loads. The first holds
 * the certificate followed by each element of the chain built for it, and the second holds the
 * private key, converted through BouncyCastle. The method returns true once both arrays are
 * written, and any exception propagates to the caller.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace Belririx.CURL
{
    public static class ExportadorCertificado
    {
        public static bool ExportarCertificadoEChavePrivadaComoPEM(
            X509Certificate2 certificado,
            out byte[] pemCertificado,
            out byte[] pemChavePrivada)
        {
            pemCertificado = new byte[0];
            pemChavePrivada = new byte[0];

            var chain = new X509Chain();
            chain.Build(certificado);

            using (var stream = new MemoryStream())
            {
                using (var streamPEM = new StreamWriter(stream))
                {
                    var pemWriter = new PemWriter(streamPEM);

                    // Arquivo de certificado
                    pemWriter.WriteObject(DotNetUtilities.FromX509Certificate(certificado));

                    // CA
                    foreach (var chainElement in chain.ChainElements)
                    {
                        // configura o certificado da CA
                        var certificadoBouncy = DotNetUtilities.FromX509Certificate(chainElement.Certificate);
                        pemWriter.WriteObject(certificadoBouncy);
                    }
                }

                // ToArray runs after the writer's using block, whose disposal flushes the PEM
                // text; MemoryStream.ToArray still works once the stream is closed.
                pemCertificado = stream.ToArray();
            }

            using (var stream = new MemoryStream())
            {
                using (var streamPEM = new StreamWriter(stream))
                {
                    var keyPair = DotNetUtilities.GetKeyPair(certificado.PrivateKey);
                    var privateKeyBouncy = keyPair.Private;

                    var pemWriter = new PemWriter(streamPEM);
                    // PemWriter writes the key without a passphrase, which is why the request code
                    // restricts access to the .key file.
                    pemWriter.WriteObject(privateKeyBouncy);
                }

                pemChavePrivada = stream.ToArray();
            }

            return true;
        }
    }
}

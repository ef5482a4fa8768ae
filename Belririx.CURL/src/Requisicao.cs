/*
 * Settable holder for a target URL, a request body stream and an X.509 certificate.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Belririx.CURL
{
    public class Requisicao
    {
        public string Url { get; set; }
        public Stream Conteudo { get; set; }
        public X509Certificate2 Certificado { get; set; }
    }
}

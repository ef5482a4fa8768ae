using System.IO;

namespace Belririx.CURL
{
    /// <summary>
    /// Request contract taking URL, certificate and XML body as streams and returning the response
    /// as text.
    /// </summary>
    public interface ICurlRequest
    {
        string FazerRequisicao(string url, Stream certificado, Stream conteudoXml);
    }
}

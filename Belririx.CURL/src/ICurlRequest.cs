namespace Belririx.CURL
{
    /// <summary>
    /// Request contract taking the buffered CurlWebRequest and returning the status, body and
    /// headers received.
    /// </summary>
    public interface ICurlRequest
    {
        Resposta FazerRequisicao(CurlWebRequest requisicao);
    }
}

/*
 * Contract for GET and POST calls returning the response body as text.
 */
namespace Belririx.Http
{
    public interface IClienteHttp
    {
        string EfetuarRequisicaoGet(string uri);

        string EfetuarRequisicaoPost(string uri, string conteudo);
    }
}

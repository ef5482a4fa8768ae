using System.Net;
using System.Text;

namespace PontoDeVenda.Dominio.Estatisticas
{
    /// <summary>
    /// Posts the statistics JSON to the back-office web service; a failure throws to the caller.
    /// </summary>
    internal class EnviadorEstatisticas : IEnviadorEstatiscas
    {
        public void Enviar(string urlWebService, string dados)
        {
            using (var cliente = new WebClient { Encoding = Encoding.UTF8 })
            {
                cliente.Headers[HttpRequestHeader.ContentType] = "application/json";
                cliente.UploadString(urlWebService, dados);
            }
        }
    }
}

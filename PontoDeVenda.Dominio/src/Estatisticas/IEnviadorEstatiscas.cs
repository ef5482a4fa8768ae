/*
 * Contract that sends statistics, given as a string, to a web service URL.
 */
namespace PontoDeVenda.Dominio.Estatisticas
{
    public interface IEnviadorEstatiscas
    {
        void Enviar(string urlWebService, string dados);
    }
}

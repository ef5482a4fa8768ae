/*
 * Contract that returns notification text about the CSC configuration.
 */
namespace PontoDeVenda.Dominio.Notificacoes.Configuracao
{
    public interface IVerificadorConfiguracaoCsc
    {
        string ObterNotificacoes();
    }
}

/*
 * Contract that returns notification text about certificate expiration.
 */
namespace PontoDeVenda.Dominio.Notificacoes.Configuracao
{
    public interface IVerificadorNotificacoesCertificado
    {
        string ObterNotificacoesParaExpiracaoDeCertificado();
    }
}

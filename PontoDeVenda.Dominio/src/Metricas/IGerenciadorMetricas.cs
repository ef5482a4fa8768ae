/*
 * Contract that counts named actions and sends reissue metrics by type.
 */
namespace PontoDeVenda.Dominio.Metricas
{
    public interface IGerenciadorMetricas
    {
        void Contar(string acao);
        void EnviarMetricasReemissao(string tipoReemissao);
    }
}

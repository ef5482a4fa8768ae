/*
 * Records usage counts tagged with the name of the emission environment read from the stored
 * configuration.
 */
using PontoDeVenda.Dominio.Configuracoes;
using Varejo.Core.Ambiente;
using Varejo.Core.Estatisticas;

namespace PontoDeVenda.Dominio.Metricas
{
    /// <summary>
    /// Counts actions under the configured emission environment, as the note emission does.
    /// </summary>
    public class GerenciadorMetricas : IGerenciadorMetricas
    {
        private readonly IRepositorioConfiguracao repositorioConfiguracao;

        public GerenciadorMetricas(IRepositorioConfiguracao repositorioConfiguracao)
        {
            this.repositorioConfiguracao = repositorioConfiguracao;
        }

        public void Contar(string acao)
        {
            var configuracao = repositorioConfiguracao.ObterConfiguracao();
            // With no configuration saved yet, the count goes under Indefinido, so actions can be
            // counted before setup.
            var ambiente = configuracao != null ? configuracao.TipoAmbiente : AmbienteEmissao.Indefinido;

            VarejoGratuitoMetricas.Contar(ambiente.ToString(), acao);
        }

        public void EnviarMetricasReemissao(string tipoReemissao)
        {
            // Reemission counts are prefixed: an argument X becomes the action Reemissao.X under
            // the same environment.
            Contar(string.Format("Reemissao.{0}", tipoReemissao));
        }
    }
}

/*
 * Switches the point of sale from homologation to production. First, all sales made in
 * homologation and the records tied to them are deleted through the repository. Then the
 * configuration's environment is set to Producao and saved.
 */
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.Configuracoes.ViradaParaProducao
{
    /// <summary>
    /// Going to production drops what was done in homologation and switches the configuration.
    /// </summary>
    internal class MigradorAmbienteEmissao : IMigradorAmbienteEmissao
    {
        private readonly IRepositorioViradaParaProducao repositorioViradaParaProducao;
        private readonly IRepositorioConfiguracao repositorioConfiguracao;

        public MigradorAmbienteEmissao(IRepositorioViradaParaProducao repositorioViradaParaProducao, IRepositorioConfiguracao repositorioConfiguracao)
        {
            this.repositorioViradaParaProducao = repositorioViradaParaProducao;
            this.repositorioConfiguracao = repositorioConfiguracao;
        }

        public void MigrarParaProducao()
        {
            // The deletion always runs first, even when there is no configuration to switch.
            repositorioViradaParaProducao.RemoverRegistrosDeHomologacao();

            var configuracao = repositorioConfiguracao.ObterConfiguracao();
            // With no configuration, only the deletion takes effect and no environment is changed.
            if (configuracao == null)
                return;

            configuracao.DefinirAmbienteDeExecucao(AmbienteEmissao.Producao);
            repositorioConfiguracao.SalvarConfiguracao(configuracao);
        }
    }
}

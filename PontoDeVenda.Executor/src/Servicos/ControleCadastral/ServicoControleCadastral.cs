/*
 * Answers two startup questions for the UI. VerificarPendencias asks the verifier for missing
 * registrations of one module type and reports whether any exist, together with the list.
 * ObterFluxoInicializacao reports, as separate flags, whether configuration, a company and
 * products exist. It gets these answers from the configuration, company and product repositories.
 * No state is kept between calls beyond the injected dependencies and the logger.
 */
using System.Linq;
using System.Reflection;
using log4net;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.ControleCadastral;
using PontoDeVenda.Dominio.ControleCadastral.Enums;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Produtos;
using PontoDeVenda.Executor.Models.ControleCadastral;

namespace PontoDeVenda.Executor.Servicos.ControleCadastral
{
    public class ServicoControleCadastral
    {
        private readonly IVerificadorCadastrosPendentes verificadorCadastrosPendentes;
        private readonly IRepositorioEmpresa repositorioEmpresa;
        private readonly IRepositorioProdutos repositorioProdutos;
        private readonly IRepositorioConfiguracao repositorioConfiguracao;
        /// <summary>
        /// The logger is named after this class.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ServicoControleCadastral(IVerificadorCadastrosPendentes verificadorCadastrosPendentes, IRepositorioEmpresa repositorioEmpresa, IRepositorioProdutos repositorioProdutos, IRepositorioConfiguracao repositorioConfiguracao)
        {
            this.verificadorCadastrosPendentes = verificadorCadastrosPendentes;
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioProdutos = repositorioProdutos;
            this.repositorioConfiguracao = repositorioConfiguracao;
        }

        public PendenciasCadastroResponseModel VerificarPendencias(TipoCadastro tipoModulo)
        {
            var pendencias = this.verificadorCadastrosPendentes.VerificarPendencias(tipoModulo);

            // ExistemPendencias is true when the verifier returned at least one item, and the same
            // collection is returned as the list.
            return new PendenciasCadastroResponseModel
            {
                ExistemPendencias = pendencias.Any(),
                ListaPendencias = pendencias
            };
        }

        public EstadoFluxoModel ObterFluxoInicializacao()
        {
            logger.Info("Recuperando estado fluxo de inicialização");
            // Configuracao, RevistoTransacoesVarejo and Venda are each filled from their own
            // PDVFoiConfigurado call, so the configuration repository is queried three times per
            // request.
            return new EstadoFluxoModel
            {
                Configuracao = repositorioConfiguracao.PDVFoiConfigurado(),
                Empresa = repositorioEmpresa.ExisteEmpresaConfigurada(),
                Produto = repositorioProdutos.ExistemProdutosCadastrados(),
                RevistoTransacoesVarejo = repositorioConfiguracao.PDVFoiConfigurado(),
                Venda = repositorioConfiguracao.PDVFoiConfigurado()
            };
        }
    }
}

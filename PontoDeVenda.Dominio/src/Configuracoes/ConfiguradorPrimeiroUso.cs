using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.Configuracoes.Enums;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Impressao;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.UnidadesMedida;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.Configuracoes
{
    /// <summary>
    /// First-use set-up: the registers a product needs (a unit and the sale transactions of the
    /// company's tax regime) and, when it is chosen before any configuration, the product code type.
    /// </summary>
    internal class ConfiguradorPrimeiroUso : IConfiguradorPrimeiroUso
    {
        private const string UnidadePadrao = "UN";

        private readonly IRepositorioConfiguracao repositorioConfiguracao;
        private readonly IRepositorioUnidadesMedida repositorioUnidadesMedida;
        private readonly IRepositorioTransacoesVarejo repositorioTransacoesVarejo;
        private readonly IRepositorioEmpresa repositorioEmpresa;

        public ConfiguradorPrimeiroUso(IRepositorioConfiguracao repositorioConfiguracao, IRepositorioUnidadesMedida repositorioUnidadesMedida,
            IRepositorioTransacoesVarejo repositorioTransacoesVarejo, IRepositorioEmpresa repositorioEmpresa)
        {
            this.repositorioConfiguracao = repositorioConfiguracao;
            this.repositorioUnidadesMedida = repositorioUnidadesMedida;
            this.repositorioTransacoesVarejo = repositorioTransacoesVarejo;
            this.repositorioEmpresa = repositorioEmpresa;
        }

        /// <summary>
        /// Registers only what is missing: a sale of goods and a sale of goods under tax
        /// substitution, with CSOSN for the Simples Nacional and CST otherwise.
        /// </summary>
        public void CadastrarDependencias()
        {
            if (!repositorioUnidadesMedida.ExisteUnidadeDeMedidaCadastrada())
                repositorioUnidadesMedida.SalvarComDescricao(UnidadePadrao);

            if (repositorioTransacoesVarejo.ExisteTransacaoDeVarejoCadastrada())
                return;

            var simplesNacional = repositorioEmpresa.ObterRegime() != CodigoRegimeTributario.RegimeNormal;

            repositorioTransacoesVarejo.Salvar(new TransacaoVarejo
            {
                Nome = "Venda de mercadoria",
                Abreviatura = "VENDA",
                CFOP = CFOP.VendaMercadoriaAdquiridaTerceiros,
                Csosn = simplesNacional ? CsosnICMS.TributadaSimplesNacionalSemPermissaoCredito102 : (CsosnICMS?)null,
                Cst = simplesNacional ? (CstICMS?)null : CstICMS.TributadaIntegralmente00
            });

            repositorioTransacoesVarejo.Salvar(new TransacaoVarejo
            {
                Nome = "Venda de mercadoria com ST",
                Abreviatura = "VENDST",
                CFOP = CFOP.VendaMercadoriaAdquiridaTerceirosComSTSubstituido,
                Csosn = simplesNacional ? CsosnICMS.CobradoAnteriormentePorSTOuAntecipacao500 : (CsosnICMS?)null,
                Cst = simplesNacional ? (CstICMS?)null : CstICMS.CobradoAnteriormentePorST60
            });
        }

        /// <summary>
        /// Creates the configuration with the product code type, series 1, number 1, homologation
        /// environment, no printing and no proxy; the rest is filled in on the configuration screen.
        /// </summary>
        public void Configurar(TipoGeracaoCodigoProduto tipoGeracaoCodigoProduto)
        {
            var configuracao = new Configuracao(1, 1, null, null, AmbienteEmissao.Homologacao, null)
            {
                ConfiguracaoImpressoraDados = new ConfiguracaoImpressoraDados { FormaImpressao = FormaImpressao.NaoImprimir },
                Proxy = new ConfiguracaoProxy(false, null, null, null)
            };
            configuracao.DefinirTipoGeracaoCodigoProduto(tipoGeracaoCodigoProduto);

            repositorioConfiguracao.SalvarConfiguracao(configuracao);
        }
    }
}

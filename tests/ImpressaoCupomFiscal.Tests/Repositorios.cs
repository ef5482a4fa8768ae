using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.Configuracoes.Enums;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.EmpresaEmissora;
using Varejo.Core.Ambiente;

namespace ImpressaoCupomFiscal.Tests
{
    /// <summary>
    /// The stored configuration: none when no printer settings are given.
    /// </summary>
    internal class RepositorioConfiguracao : IRepositorioConfiguracao
    {
        /// <summary>
        /// Stays null when the constructor receives no printer settings, which lets a test simulate
        /// a point of sale that was never configured.
        /// </summary>
        private readonly Configuracao configuracao;

        public RepositorioConfiguracao(ConfiguracaoImpressoraDados configuracaoImpressora)
        {
            if (configuracaoImpressora != null)
            {
                // Fixed identifiers and the production environment; printer settings can only be
                // attached to an existing Configuracao, so it is built first and changed on the
                // next line.
                configuracao = new Configuracao(1, 1, "1", "CSC", AmbienteEmissao.Producao, null);
                configuracao.AlterarConfiguracaoImpressora(configuracaoImpressora);
            }
        }

        /// <summary>
        /// Returns null for the unconfigured case, so callers see a missing configuration rather
        /// than an exception.
        /// </summary>
        public Configuracao ObterConfiguracao() => configuracao;
        public void SalvarConfiguracao(Configuracao configuracao) => throw new NotSupportedException();
        public TipoGeracaoCodigoProduto? ObterTipoDeGeracaoCodigoProduto() => throw new NotSupportedException();
        public bool PDVFoiConfigurado() => throw new NotSupportedException();
        public Configuracao BuscarPorId(long id) => throw new NotSupportedException();
        public IList<Configuracao> BuscarTodos() => throw new NotSupportedException();
        public IList<Configuracao> BuscarTodosPaginados(int pagina, int quantidadeRegistrosPorPagina, Expression<Func<Configuracao, bool>> filtros) => throw new NotSupportedException();
        public int ObterTotalRegistros(Expression<Func<Configuracao, bool>> filtros) => throw new NotSupportedException();
        public void Salvar(Configuracao entidade) => throw new NotSupportedException();
        public void Excluir(long id) => throw new NotSupportedException();
    }

    internal class RepositorioEmpresa : IRepositorioEmpresa
    {
        /// <summary>
        /// Delegates to the test class's factory on every call, so each lookup gets whatever
        /// company that factory builds.
        /// </summary>
        public Empresa ObterEmpresa() => CupomFiscalTests.Empresa();
        public long SalvarOuAtualizar(Empresa empresa) => throw new NotSupportedException();
        public bool ExisteEmpresaConfigurada() => throw new NotSupportedException();
        public CodigoRegimeTributario ObterRegime() => throw new NotSupportedException();
    }

    /// <summary>
    /// No company logo stored.
    /// </summary>
    internal class RepositorioImagem : IRepositorioImagem
    {
        /// <summary>
        /// Returning null covers the path where a receipt is printed without a logo.
        /// </summary>
        public Imagem ObterLogoEmpresa() => null;
        public long Salvar(Imagem imagem) => throw new NotSupportedException();
        public Imagem Obter(long id) => throw new NotSupportedException();
        public void Excluir(long id) => throw new NotSupportedException();
    }
}

using System.Linq;
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.Configuracoes.Enums;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Configuracoes
{
    /// <summary>
    /// Only one configuration is kept, so the first row is the configuration.
    /// </summary>
    internal class RepositorioConfiguracao : RepositorioCrud<Configuracao>, IRepositorioConfiguracao
    {
        public Configuracao ObterConfiguracao()
        {
            return ObterTodos<Configuracao>().FirstOrDefault();
        }

        public void SalvarConfiguracao(Configuracao configuracao)
        {
            SalvarOuAtualizar(configuracao);
        }

        public TipoGeracaoCodigoProduto? ObterTipoDeGeracaoCodigoProduto()
        {
            return ObterConfiguracao()?.TipoGeracaoCodigoProduto;
        }

        /// <summary>
        /// Configured once the CSC, which the configuration form requires, has been saved.
        /// </summary>
        public bool PDVFoiConfigurado()
        {
            var configuracao = ObterConfiguracao();
            return configuracao != null && !string.IsNullOrWhiteSpace(configuracao.IdCsc) && !string.IsNullOrWhiteSpace(configuracao.Csc);
        }
    }
}

using Varejo.Horario;

namespace PontoDeVenda.Dominio.Configuracoes
{
    /// <summary>
    /// The stored difference to Brasília time; null until it has been measured.
    /// </summary>
    internal class BuscadorOffsetHorarioBrasilia : IBuscadorOffsetHorarioBrasilia
    {
        private readonly IRepositorioConfiguracao repositorioConfiguracao;

        public BuscadorOffsetHorarioBrasilia(IRepositorioConfiguracao repositorioConfiguracao)
        {
            this.repositorioConfiguracao = repositorioConfiguracao;
        }

        public decimal? ObterOffsetMilisegundos()
        {
            return repositorioConfiguracao.ObterConfiguracao()?.OffsetMilisegundosEmRelacaoBrasilia;
        }
    }
}

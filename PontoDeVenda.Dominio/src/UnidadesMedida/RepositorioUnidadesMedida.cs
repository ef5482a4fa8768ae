using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.UnidadesMedida
{
    /// <summary>
    /// Public with a parameterless constructor because the executor's product model creates one to
    /// validate the chosen unit.
    /// </summary>
    public class RepositorioUnidadesMedida : RepositorioCrud<UnidadeMedida>, IRepositorioUnidadesMedida
    {
        public bool ExisteUnidadeDeMedidaCadastrada()
        {
            return Contar<UnidadeMedida>() > 0;
        }

        public UnidadeMedida BuscarPorDescricao(string descricao)
        {
            return BuscarUm<UnidadeMedida>(u => u.Descricao == descricao);
        }

        public UnidadeMedida SalvarComDescricao(string descricao)
        {
            var unidadeMedida = new UnidadeMedida { Descricao = descricao };
            SalvarOuAtualizar(unidadeMedida);
            return unidadeMedida;
        }
    }
}

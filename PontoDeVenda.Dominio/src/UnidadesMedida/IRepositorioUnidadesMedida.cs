/*
 * Unit-of-measure persistence: existence check, lookup by description, and creating a unit from
 * its description alone.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.UnidadesMedida
{
    public interface IRepositorioUnidadesMedida : IRepositorioCrud<UnidadeMedida>
    {
        bool ExisteUnidadeDeMedidaCadastrada();

        UnidadeMedida BuscarPorDescricao(string descricao);

        UnidadeMedida SalvarComDescricao(string descricao);
    }
}

/*
 * Seller persistence on the generic CRUD repository, plus a count of registered sellers.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Vendedores
{
    public interface IRepositorioVendedores : IRepositorioCrud<Vendedor>
    {
        long ObterQuantidadeDeVendedoresCadastrados();
    }
}

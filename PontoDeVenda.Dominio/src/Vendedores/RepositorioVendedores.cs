/*
 * Vendedor repository whose only added member returns the result of the inherited Contar for
 * Vendedor, as a long.
 */
using Varejo.BancoDados;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Dominio.Vendedores
{
    internal class RepositorioVendedores : RepositorioCrud<Vendedor>, IRepositorioVendedores
    {
        public long ObterQuantidadeDeVendedoresCadastrados()
        {
            return Contar<Vendedor>();
        }
    }
}

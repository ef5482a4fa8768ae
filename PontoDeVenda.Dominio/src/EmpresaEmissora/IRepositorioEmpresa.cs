/*
 * Company repository contract: saves or updates the company and returns its id, reads it, checks
 * it exists, and reads its tax regime.
 */
using PontoDeVenda.Dominio.EmissaoNFCe;

namespace PontoDeVenda.Dominio.EmpresaEmissora
{
    public interface IRepositorioEmpresa
    {
        long SalvarOuAtualizar(Empresa empresa);
        Empresa ObterEmpresa();
        bool ExisteEmpresaConfigurada();
        CodigoRegimeTributario ObterRegime();
    }
}

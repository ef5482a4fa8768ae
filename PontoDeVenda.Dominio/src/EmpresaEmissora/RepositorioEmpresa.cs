/*
 * Reads and writes the single company row through the shared NHibernate repository base.
 */
using System.Linq;
using Belririx.NHibernate.Repositorios;

namespace PontoDeVenda.Dominio.EmpresaEmissora
{
    /// <summary>
    /// Only one company is kept, so the first row is the company.
    /// </summary>
    internal class RepositorioEmpresa : Repositorio, IRepositorioEmpresa
    {
        /// <summary>
        /// The id is read after the save, so on a new company it is the id assigned by that save.
        /// </summary>
        public long SalvarOuAtualizar(Empresa empresa)
        {
            SalvarOuAtualizar<Empresa>(empresa);
            return empresa.Id;
        }

        public Empresa ObterEmpresa()
        {
            // Gives null when no company has been saved yet.
            return ObterTodos<Empresa>().FirstOrDefault();
        }

        public bool ExisteEmpresaConfigurada()
        {
            return Contar<Empresa>() > 0;
        }

        /// <summary>
        /// This assumes a company exists, because it dereferences ObterEmpresa directly.
        /// </summary>
        public CodigoRegimeTributario ObterRegime()
        {
            return ObterEmpresa().CodigoRegimeTributario;
        }
    }
}

/*
 * Persists cancellation records by passing them to the base repository's SalvarOuAtualizar, which
 * handles both new and existing records.
 */
using Belririx.NHibernate.Repositorios;
using PontoDeVenda.Dominio.Cancelamentos.Entidades;

namespace PontoDeVenda.Dominio.Cancelamentos
{
    internal class RepositorioCancelamento : Repositorio, IRepositorioCancelamento
    {
        public void Salvar(Cancelamento cancelamento)
        {
            SalvarOuAtualizar(cancelamento);
        }
    }
}

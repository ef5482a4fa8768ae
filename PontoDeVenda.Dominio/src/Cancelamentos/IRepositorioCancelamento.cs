/*
 * Persistence contract that stores a Cancelamento entity and returns nothing.
 */
using PontoDeVenda.Dominio.Cancelamentos.Entidades;

namespace PontoDeVenda.Dominio.Cancelamentos
{
    public interface IRepositorioCancelamento
    {
        void Salvar(Cancelamento cancelamento);
    }
}

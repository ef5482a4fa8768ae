/*
 * Marks an entity that reports whether it has already been integrated.
 */
namespace PontoDeVenda.Dominio
{
    public interface IEntidadeIntegracao
    {
        bool Integrada { get; }
    }
}

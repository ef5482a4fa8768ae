/*
 * Entity contract with a read-only Id of type T and an IsTransient check.
 */
namespace Belririx.Core.Dominio.Entidades
{
    public interface IEntidade<T>
    {
        T Id { get; }
        bool IsTransient();
    }
}

/*
 * Package described by an int Id, Versao and Nome; used as cache key by RepositorioSchemas.
 */
namespace Belririx.Core._4._0.Dominio.Servicos.PacoteLiberacao
{
    public interface IPacoteLiberacao
    {
        int Id { get; }
        string Versao { get; }
        string Nome { get; }
    }

}

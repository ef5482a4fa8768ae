/*
 * Contract that cancels or invalidates an unused note and returns the outcome.
 */
namespace PontoDeVenda.Dominio.NotaNaoUtilizada
{
    public interface IClienteNotaNaoUtilizada
    {
        IResultadoNotaNaoUtilizada CancelarOuInutilizar(IDadosNotaNaoUtilizada dadosNotaNaoUtilizada);
    }
}

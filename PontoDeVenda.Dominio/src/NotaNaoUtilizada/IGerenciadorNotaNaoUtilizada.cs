/*
 * Contract that cancels or invalidates a sale's unused note, driven by a command.
 */
namespace PontoDeVenda.Dominio.NotaNaoUtilizada
{
    public interface IGerenciadorNotaNaoUtilizada
    {
        void CancelarOuInutilizar(ComandoCancelarOuInutilizarVenda comando);
    }
}

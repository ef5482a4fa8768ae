/*
 * Shared start and stop contract for the PDV, Chrome and generic processes.
 */
namespace PontoDeVenda.Launcher.Processos
{
    public interface IProcessoWindows
    {
        void Iniciar();

        void Encerrar();
    }
}

/*
 * Interface over a subset of Process members: StartInfo, HasExited, Refresh, Start, WaitForExit
 * and Kill.
 */
using System.Diagnostics;

namespace Belririx.Core.Dominio.Servicos.Processos
{
    public interface IProcessWrapper
    {
        ProcessStartInfo StartInfo { get; }
        bool HasExited { get; }
        void Refresh();
        bool Start();
        bool WaitForExit(int milliseconds);
        void Kill();
    }
}

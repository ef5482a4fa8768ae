/*
 * Thin wrapper over one System.Diagnostics.Process that exposes it through IProcessWrapper.
 * StartInfo must be filled in before Start, and WaitForExit returns false when the timeout elapses
 * first.
 */
using System.Diagnostics;

namespace Belririx.Core.Dominio.Servicos.Processos
{
    public class ProcessWrapper : IProcessWrapper
    {
        private readonly Process process = new Process();

        public ProcessStartInfo StartInfo
        {
            get { return process.StartInfo; }
        }

        public void Refresh()
        {
            process.Refresh();
        }

        public bool Start()
        {
            return process.Start();
        }

        public bool WaitForExit(int milliseconds)
        {
            return process.WaitForExit(milliseconds);
        }

        public bool HasExited
        {
            get { return process.HasExited; }
        }

        public void Kill()
        {
            process.Kill();
        }
    }
}

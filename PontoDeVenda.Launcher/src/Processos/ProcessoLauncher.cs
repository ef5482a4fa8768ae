/*
 * Detects another running launcher by looking up processes with this one's executable name; that
 * lookup also finds this process, hence the count above one.
 */
using System.Diagnostics;
using System.Linq;

namespace PontoDeVenda.Launcher.Processos
{
	public class ProcessoLauncher
	{
		public bool EstahExecutando()
		{
			Process processoAtual = Process.GetCurrentProcess();
			Process[] processosLauncher = new ProcessoWindows(processoAtual.ProcessName + ".exe").ObterProcessos().ToArray();
			return processosLauncher.Length > 1;
		}
	}
}

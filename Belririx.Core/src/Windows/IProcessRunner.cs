/*
 * Declares starting an executable with params string arguments and returning the Process.
 */
using System.Diagnostics;

namespace Belririx.Core.Windows
{
    public interface IProcessRunner
    {
        Process IniciarProcesso(string caminhoExecutavel, params string[] parametros);
    }
}

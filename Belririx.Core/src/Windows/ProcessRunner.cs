/*
 * Starts an executable with each parameter quoted and escaped for Windows command-line parsing,
 * and returns the started Process.
 */
namespace Belririx.Core.Windows
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Executa um processo e armazena o seu resultado.
    /// </summary>
    public class ProcessRunner : IProcessRunner
    {
        public Process IniciarProcesso(string caminhoExecutavel, params string[] parametros)
        {
            StringBuilder argumentos = new StringBuilder();

            foreach (var item in parametros)
            {
                argumentos.AppendFormat("\"{0}\" ", EscaparArgumento(item));
            }

            var process = Process.Start(caminhoExecutavel, argumentos.ToString());
            return process;
        }

        /// <summary>
        /// Backslashes before a quote are doubled and the quote is escaped. Trailing backslashes
        /// are also doubled, because a closing quote follows them. So a"b gives a\"b and C:\dir\
        /// gives C:\dir\\. Null becomes an empty argument.
        /// </summary>
        private static string EscaparArgumento(string argumento)
        {
            if (argumento == null)
                return string.Empty;

            var escapado = Regex.Replace(argumento, @"(\\*)""", @"$1$1\""");
            return Regex.Replace(escapado, @"(\\+)$", @"$1$1");
        }
    }
}

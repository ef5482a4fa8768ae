using System;

namespace RestauradorBases
{
    /// <summary>
    /// Restores a backup file made by the executor: RestauradorBases.exe &lt;file&gt;, run from the
    /// executor's folder (LocalInstalacaoMySQL is read from PontoDeVenda.Executor.exe.config).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Uso: RestauradorBases.exe <arquivo de backup>");
                return 1;
            }

            new ExecutorRestauracaoBase().RestaurarBase(args[0], new NotificadorRestauracao());
            return 0;
        }
    }
}

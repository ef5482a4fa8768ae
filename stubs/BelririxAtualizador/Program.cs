// Stand-in for Belririx.Atualizador.exe, the separate updater program that the print service (PrintService.Impressao,
// InicializadorAtualizacaoPrintService) starts beside itself after unpacking an update package; it is not in this code.
// It copies the unpacked files into the service's folder, each replaced file removed first so a running service keeps
// the copy it has loaded. The service is not stopped or restarted. Paths arrive Windows-style ('\') and are read
// with this system's separator.
// Usage: mono Belririx.Atualizador.exe <service-name> <unpacked-folder> <service-folder> [attempts]
using System;
using System.IO;

namespace Belririx.Atualizador
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Uso: Belririx.Atualizador.exe <servico> <pasta-atualizacao> <pasta-destino> [tentativas]");
                return 2;
            }

            var origem = Path.GetFullPath(args[1].Replace('\\', Path.DirectorySeparatorChar));
            var destino = args[2].Replace('\\', Path.DirectorySeparatorChar);
            foreach (var arquivo in Directory.GetFiles(origem, "*", SearchOption.AllDirectories))
            {
                var copia = Path.Combine(destino, arquivo.Substring(origem.Length).TrimStart(Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(copia));
                File.Delete(copia);
                File.Copy(arquivo, copia);
            }

            Console.WriteLine("Serviço {0} atualizado de {1} em {2}", args[0], origem, destino);
            return 0;
        }
    }
}

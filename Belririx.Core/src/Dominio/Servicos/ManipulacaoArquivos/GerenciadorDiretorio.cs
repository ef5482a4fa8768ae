using System;
using System.Collections.Generic;
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class GerenciadorDiretorio : IGerenciadorDiretorio
    {
        public string CopiarDiretorio(string origem, string destino, bool sobrescrever, bool copiarSubDiretorios = true)
        {
            DirectoryInfo dir = new DirectoryInfo(origem);
            // Subfolders are listed before the existence check, so a missing source throws from
            // GetDirectories and never reaches the message below.
            DirectoryInfo[] dirs = dir.GetDirectories();

            // If the source directory does not exist, throw an exception.
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Diretório não existe: " + origem);
            }

            // If the destination directory does not exist, create it.
            if (!Directory.Exists(destino))
            {
                Directory.CreateDirectory(destino);
            }
            else if (!sobrescrever)
            {
                // Without overwrite, an existing destination is not merged into: a timestamped
                // sibling is created instead, e.g. dest_2013_01_01_10_05_03. Two calls in the same
                // second pick the same name.
                destino = string.Format("{0}_{1}", destino, DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
                Directory.CreateDirectory(destino);
            }

            // Get the file contents of the directory to copy.
            FileInfo[] files = dir.GetFiles();

            foreach (FileInfo file in files)
            {
                // Create the path to the new copy of the file.
                string temppath = Path.Combine(destino, file.Name);

                // Copy the file.
                file.CopyTo(temppath, sobrescrever);
            }

            // If copiarSubDiretorios is true, copy the subdirectories.
            if (copiarSubDiretorios)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    // Create the subdirectory.
                    string temppath = Path.Combine(destino, subdir.Name);

                    // Copy the subdirectories.
                    CopiarDiretorio(subdir.FullName, temppath, sobrescrever);
                }
            }

            // Returns the folder actually used, which may be the timestamped one.
            return destino;
        }

        public List<string> BuscarSubDiretorios(string diretorioBase)
        {
            return new List<string>(Directory.GetDirectories(diretorioBase));
        }
    }
}

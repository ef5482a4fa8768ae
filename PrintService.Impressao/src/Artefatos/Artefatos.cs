using System;
using System.IO;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;

namespace Belririx.EDocsPack.Artefatos
{
    /// <summary>
    /// Artifacts shipped with the service; the templates are the files of the Templates folder
    /// beside the service's binaries.
    /// </summary>
    public static class Artefatos
    {
        public static RepositorioArtefatos Templates { get; } = new RepositorioArtefatos(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates"));
    }

    public class RepositorioArtefatos
    {
        public RepositorioArtefatos(string pasta)
        {
            Pasta = pasta;
        }

        public string Pasta { get; }

        /// <summary>
        /// Opens the named file for reading; an unknown name throws FileNotFoundException.
        /// </summary>
        public Arquivo Obter(string nome)
        {
            return new Arquivo(nome, File.OpenRead(Path.Combine(Pasta, nome)));
        }
    }
}

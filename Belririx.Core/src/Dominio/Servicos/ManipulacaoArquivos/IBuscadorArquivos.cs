/*
 * Declares file-system lookups under a folder that return FileInfo, DirectoryInfo or plain path
 * strings. Every listing method defaults to the pattern "*.*" with SearchOption.TopDirectoryOnly,
 * so subfolders are searched only when AllDirectories is passed.
 */
using System.Collections.Generic;
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface IBuscadorArquivos
    {
        IEnumerable<FileInfo> ListarArquivos(string path, string searchPattern = "*.*", SearchOption opcaoBusca = SearchOption.TopDirectoryOnly);
        IEnumerable<DirectoryInfo> ListarDiretorios(string path, string searchPattern = "*.*", SearchOption opcaoBusca = SearchOption.TopDirectoryOnly);
        IEnumerable<string> ObterNomeDosArquivosDaPasta(string pasta, string pattern = "*.*", SearchOption opcaoBusca = SearchOption.TopDirectoryOnly);
        /// <summary>
        /// Takes any number of path segments and returns a single string.
        /// </summary>
        string BuscarCaminho(params string[] path);
        IEnumerable<string> BuscarArquivos(string path, string searchPattern = "*.*", SearchOption opcaoBusca = SearchOption.TopDirectoryOnly);
        Arquivo ObterArquivo(string caminho);
    }
}

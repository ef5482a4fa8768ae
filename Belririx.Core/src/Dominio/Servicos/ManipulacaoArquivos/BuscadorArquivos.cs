/*
 * Lists files and directories under a path and reads a whole file into an Arquivo. The listing
 * methods differ only in how a missing folder is handled. The Listar methods throw a
 * DirectoryNotFoundException naming the path, and BuscarArquivos returns an empty list.
 * ObterNomeDosArquivosDaPasta leaves the check to Directory.GetFiles.
 */
using System.Collections.Generic;
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class BuscadorArquivos : IBuscadorArquivos
    {
        public IEnumerable<FileInfo> ListarArquivos(string path, string searchPattern = "*.*", SearchOption opcaoBusca = SearchOption.TopDirectoryOnly)
        {
            if (!Directory.Exists(path))
                throw new DirectoryNotFoundException(string.Format("O diretório '{0}' não existe.", path));
            var diretorio = new DirectoryInfo(path);
            return diretorio.GetFiles(searchPattern, opcaoBusca);
        }

        public IEnumerable<DirectoryInfo> ListarDiretorios(string path, string searchPattern = "*.*", SearchOption opcaoBusca = SearchOption.TopDirectoryOnly)
        {
            if (!Directory.Exists(path))
                throw new DirectoryNotFoundException(string.Format("O diretório '{0}' não existe.", path));
            var diretorio = new DirectoryInfo(path);
            return diretorio.GetDirectories(searchPattern, opcaoBusca);
        }
        
        public IEnumerable<string> ObterNomeDosArquivosDaPasta(string pasta, string pattern = "*.*", SearchOption opcaoBusca = SearchOption.TopDirectoryOnly)
        {
            return Directory.GetFiles(pasta, pattern, opcaoBusca);
        }

        /// <summary>
        /// A missing folder is not an error here: the caller receives an empty sequence, unlike
        /// with ListarArquivos.
        /// </summary>
        public IEnumerable<string> BuscarArquivos(string path, string searchPattern = "*.*",
                                                  SearchOption opcaoBusca = SearchOption.TopDirectoryOnly)
        {
            if (!Directory.Exists(path))
                return new List<string>();

            return Directory.GetFiles(path, searchPattern, opcaoBusca);
        }

        public Arquivo ObterArquivo(string caminho)
        {
            using (var reader = new StreamReader(caminho, System.Text.Encoding.UTF8))
            {
                using (var ms = new MemoryStream())
                {
                    // Bytes are copied unchanged from the reader's underlying stream in 512-byte
                    // chunks, so the UTF-8 setting does not alter the content. The Arquivo
                    // receives only the file name, without its folder.
                    var buffer = new byte[512];
                    int counter;

                    while ((counter = reader.BaseStream.Read(buffer, 0, buffer.Length)) > 0)
                        ms.Write(buffer, 0, counter);

                    return new Arquivo(Path.GetFileName(caminho), ms.ToArray());
                }
            }
        }

        /// <summary>
        /// Faz a concatenação dos caminhos passados por parametro
        /// </summary>
        public string BuscarCaminho(params string[] path)
        {
            // An empty argument list throws here because path[0] is read first. Each later part is
            // joined with Path.Combine, so "a", "b", "c" becomes a, b and c joined by the platform
            // separator.
            string caminho = path[0];
            int counter = 1;
            int length = path.Length;
            while (counter < length)
            {
                caminho = Path.Combine(caminho, path[counter]);
                counter++;
            }
            return caminho;
        }
    }
}

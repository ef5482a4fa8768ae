using System;
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class CopiadorArquivo : ICopiadorArquivo
    {
        /// <summary>
        /// Realiza a cópia de um arquivo de em um determinado local para outro local
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja copiar</param>
        /// <param name="destino">Outro caminho completo que deseja salvar o arquivo</param>
        /// <param name="sobreescrever">Flag que informa se deve sobreescrever o arquivo, caso ele já exista</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        public string Copiar(string origem, string destino, bool sobreescrever)
        {
            // Without overwrite, an existing destination is swapped for a new name; the copy
            // itself always passes true, so a file created after the check is still replaced.
            var caminhoDestino = sobreescrever ? destino : BuscarDestino(destino);
            File.Copy(origem, caminhoDestino, true);
            // Returns the full path actually written, which may differ from destino.
            return caminhoDestino;
        }
        
        /// <summary>
        /// Realiza a cópia de um arquivo de em um determinado local para outro local
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja copiar</param>
        /// <param name="destino">Outro caminho completo que deseja salvar o arquivo</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        public string Copiar(string origem, string destino)
        {
            return Copiar(origem, destino, false);
        }

        /// <summary>
        /// Copia um arquivo para pasta destino, sendo que na pasta destino as subpastas
        /// seguiram a seguinte estrutura ANO/MES/DIA
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja copiar</param>
        /// <param name="pastaDestino">Pasta que deseja salvar o arquivo</param>
        /// <param name="nomeArquivoDestino">Nome do arquivo com extensão</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        public string CopiarEmArvore(string origem, string pastaDestino, string nomeArquivoDestino)
        {
            // Built directly rather than injected, so the tree always comes from a
            // CriadorDiretorio and uses today's date.
            var criadorDiretorio = new CriadorDiretorio();
            var caminhoArvore = criadorDiretorio.CriarEmEstruturaArvore(pastaDestino);
            
            // Goes through the non-overwriting path, so a name clash in the day folder yields a
            // renamed file.
            return Copiar(origem, Path.Combine(caminhoArvore, nomeArquivoDestino));
        }

        /// <summary>
        /// Faz a verificação se o arquivo destino já existe. Caso exista, ele retorna um novo caminho,
        /// com o nome de arquivo diferente.
        /// </summary>
        static string BuscarDestino(string destino)
        {
            if (File.Exists(destino))
                destino = GeraAleatoriedade(destino);

            return destino;
        }   

        /// <summary>
        /// Usado quando o arquivo destino existe. Se existe, ele gera um caminho com o nome aleatório.
        /// </summary>
        static string GeraAleatoriedade(string destino)
        {
            // Seeding from the millisecond means two calls in the same millisecond draw the same
            // number; the timestamp in the name is what mostly tells them apart.
            var numeroAleatorio = new Random(DateTime.Now.Millisecond);

            destino = Path.Combine(Path.GetDirectoryName(destino),
                                   Path.GetFileNameWithoutExtension(destino) +
                                   DateTime.Now.ToString("_yyyy.MM.dd_HH.mm.ss.FFFFFF_") +
                                   numeroAleatorio.Next(999999) +
                                   Path.GetExtension(destino));
            return destino;
        }
    }
}

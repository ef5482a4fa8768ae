using System;
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{    
    /// <summary>
    /// Classe responsável pela movimentação e cópia de arquivos.
    /// </summary>
    public class MovedorArquivo : IMovedorArquivo
    {
        /// <summary>
        /// Move um arquivo de um caminho para o outro e caso ele já exista, ele move o arquivo com outro nome distindo.
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja mover</param>
        /// <param name="destino">Outro caminho completo que deseja mover o arquivo</param>
        /// <param name="sobreecrever">Se deve usar o destino informado mesmo que o arquivo já exista</param>
        /// <returns>Retorna o nome do arquivo salvo</returns>
        [Obsolete("Usar método Mover do OperadorDeArquivo")]
        public string Mover(string origem, string destino, bool sobreecrever)
        {
            // Without overwrite, an existing destination gets a new name. With overwrite,
            // File.Move still throws if the destination exists.
            var caminhoDestino = sobreecrever ? destino : BuscarDestino(destino);
            File.Move(origem, caminhoDestino);
            return Path.GetFileName(caminhoDestino);
        }

        /// <summary>
        /// Move um arquivo de um caminho para o outro e caso ele já exista, ele move o arquivo com outro nome distindo.
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja mover</param>
        /// <param name="destino">Outro caminho completo que deseja mover o arquivo</param>
        /// <returns>Retorna o nome do arquivo salvo</returns>
        [Obsolete("Usar método Mover do OperadorDeArquivo")]
        public string Mover(string origem, string destino)
        {
            return Mover(origem, destino, false);
        }

        /// <summary>
        /// Mova um arquivo para pasta destino, sendo que na pasta destino as subpastas
        /// seguiram a seguinte estrutura ANO/MES/DIA
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja mover</param>
        /// <param name="destino">Caminho do arquivo de destino</param>
        /// <returns>Retorna o nome do arquivo salvo</returns>
        [Obsolete("Usar o método do OperadorDeArquivo (Retorna o caminho completo do arquivo de destino).")]
        public string MoverEmArvore(string origem, string destino)
        {
            var criadorDiretorio = new CriadorDiretorio();
            // The day folder is built under the parent of destino, dated today, and keeps
            // destino's file name.
            var caminhoArvore = criadorDiretorio.CriarEmEstruturaArvore(Directory.GetParent(destino).FullName);
            // Uses the non-overwriting path, so a clash in the day folder yields a renamed file.
            return Mover(origem, Path.Combine(caminhoArvore, Path.GetFileName(destino)));
        }

        /// <summary>
        /// Realiza a cópia de um arquivo de em um determinado local para outro local
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja copiar</param>
        /// <param name="destino">Outro caminho completo que deseja salvar o arquivo</param>
        /// <param name="sobreescrever">Se deve sobrescrever o arquivo caso ele já exista</param>
        /// <returns>Retorna o nome do arquivo salvo</returns>
        [Obsolete("Método Obsoleto. Usar método Copiar do CopiadorArquivo")]
        public string Copiar(string origem, string destino, bool sobreescrever)
        {
            var caminhoDestino = sobreescrever ? destino : BuscarDestino(destino);
            // Always passes true to File.Copy, so a file created after the existence check is
            // replaced.
            File.Copy(origem, caminhoDestino, true);
            // Returns only the file name, unlike CopiadorArquivo.Copiar, which returns the full
            // path.
            return Path.GetFileName(caminhoDestino);
        }

        /// <summary>
        /// Realiza a cópia de um arquivo de em um determinado local para outro local
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja copiar</param>
        /// <param name="destino">Outro caminho completo que deseja salvar o arquivo</param>
        /// <returns>Retorna o nome do arquivo salvo</returns>
        [Obsolete("Método Obsoleto. Usar método Copiar do CopiadorArquivo")]
        public string Copiar(string origem, string destino)
        {
            return Copiar(origem, destino, false);
        }

        /// <summary>
        /// Copia um arquivo para pasta destino, sendo que na pasta destino as subpastas
        /// seguiram a seguinte estrutura ANO/MES/DIA
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja copiar</param>
        /// <param name="destino">Caminho do arquivo de destino</param>
        /// <returns>Retorna o nome do arquivo salvo</returns>
        [Obsolete("Método Obsoleto. Usar método CopiarEmArvore do CopiadorArquivo")]
        public string CopiarEmArvore(string origem, string destino)
        {
            var criadorDiretorio = new CriadorDiretorio();
            var caminhoArvore = criadorDiretorio.CriarEmEstruturaArvore(Directory.GetParent(destino).FullName);
            return Copiar(origem, Path.Combine(caminhoArvore, Path.GetFileName(destino)));
        }

        /// <summary>
        /// Faz a verificação se o arquivo destino já existe. Caso exista, ele retorna um novo caminho,
        /// com o nome de arquivo diferente.
        /// </summary>
        public string BuscarDestino(string destino)
        {
            // Checks and later writes are separate steps; another process can take the name in
            // between.
            if (File.Exists(destino))
                destino = GeraAleatoriedade(destino);

            return destino;
        }   

        /// <summary>
        /// Usado quando o arquivo destino existe. Se existe, ele gera um caminho com o nome aleatório.
        /// </summary>
        public string GeraAleatoriedade(string destino)
        {
            // Seeding from the millisecond means calls in the same millisecond draw the same
            // number.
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

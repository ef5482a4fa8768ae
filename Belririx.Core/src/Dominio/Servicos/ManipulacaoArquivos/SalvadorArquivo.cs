using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class SalvadorArquivo : ISalvadorArquivo
    {
        
        private readonly IMovedorArquivo movedorArquivo;
        private readonly ICriadorDiretorio criadorDiretorio;

        /// <summary>
        /// The Win32 call is declared directly so network paths can be opened with a raw handle;
        /// SetLastError lets the failure code be read afterwards.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern SafeFileHandle CreateFile
        (string fileName, [MarshalAs(UnmanagedType.U4)] FileAccess fileAccess,
        [MarshalAs(UnmanagedType.U4)]FileShare fileShare, IntPtr securityAttributes,
        [MarshalAs(UnmanagedType.U4)]FileMode creationDisposition,
        [MarshalAs(UnmanagedType.U4)]FileAttributes flagsAndAttributes,
        IntPtr template);

        public SalvadorArquivo(IMovedorArquivo movedorArquivo, ICriadorDiretorio criadorDiretorio)
        {
            this.movedorArquivo = movedorArquivo;
            this.criadorDiretorio = criadorDiretorio;
        }

        #region Métodos para salvar texto
        /// <summary>
        /// Cria um arquivo com um conteúdo no caminho informado
        /// </summary>
        /// <param name="caminhoDestino">Caminho completo do arquivo de destino</param>
        /// <param name="conteudo">Conteúdo do Texto que será salvo</param>
        public virtual string SalvarTexto(string caminhoDestino, string conteudo)
        {
            return SalvarTexto(caminhoDestino, conteudo, false);
        }

        /// <summary>
        /// Salva um texto em um arquivo.
        /// Caso o caminho de destino não exista, o método criará todos os diretórios (de forma recursiva) e o arquivo no final.
        /// </summary>
        /// <param name="caminhoDestino">Caminho destino</param>
        /// <param name="conteudo">Conteúdo do documento.</param>
        /// <param name="sobrescrever">Se deve ou não sobrescrever o arquivo caso já exista.</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        public virtual string SalvarTexto(string caminhoDestino, string conteudo, bool sobrescrever)
        {
            // The parent folder is created before the name is chosen, so the existence check looks
            // at a folder that is known to exist.
            CriarDiretorioDestino(caminhoDestino);
            caminhoDestino = sobrescrever ? caminhoDestino : ObterUmNomeDeArquivoInexistente(caminhoDestino);
            // WriteAllText writes UTF-8 without a byte-order mark.
            File.WriteAllText(caminhoDestino, conteudo);

            return caminhoDestino;
        }
        #endregion

        #region Métodos obsoletos para Salvar Arquivos

        /// <summary>
        /// Salva os dados em um arquivo.
        /// Caso o caminho de destino já exista, é gerado um novo nome de arquivo.
        /// Caso o caminho de destino não exista, o método criará todos os diretórios (de forma recursiva) e o arquivo no final.
        /// </summary>
        /// <param name="caminhoDestino">Caminho destino</param>
        /// <param name="conteudo">Conteúdo do documento.</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        public virtual string Salvar(string caminhoDestino, string conteudo)
        {
            return Salvar(caminhoDestino, conteudo, false);
        }
        
        /// <summary>
        /// Salva os dados em um arquivo.
        /// Caso o caminho de destino já exista, é gerado um novo nome de arquivo.
        /// Caso o caminho de destino não exista, o método criará todos os diretórios (de forma recursiva) e o arquivo no final.
        /// </summary>
        /// <param name="caminhoDestino">Caminho destino</param>
        /// <param name="conteudo">Conteúdo do documento.</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        public virtual string Salvar(string caminhoDestino, byte[] conteudo)
        {
            return Salvar(caminhoDestino, conteudo, false);
        }

        /// <summary>
        /// Salva o stream em um arquivo.
        /// Caso o caminho de destino já exista, é gerado um novo nome de arquivo.
        /// </summary>
        /// <param name="caminhoDestino">Caminho destino</param>
        /// <param name="conteudo">Stream.</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        public virtual string Salvar(string caminhoDestino, Stream conteudo)
        {
            return Salvar(caminhoDestino, conteudo, false);
        }
        
        /// <summary>
        /// Salva os dados em um arquivo.
        /// Caso o caminho de destino não exista, o método criará todos os diretórios (de forma recursiva) e o arquivo no final.
        /// </summary>
        /// <param name="caminhoDestino">Caminho destino</param>
        /// <param name="conteudo">Conteúdo do documento.</param>
        /// <param name="sobrescrever">Se deve ou não sobrescrever o arquivo caso já exista.</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        public virtual string Salvar(string caminhoDestino, string conteudo, bool sobrescrever)
        {
            // The text is turned into UTF-8 with no byte-order mark before saving as bytes.
            return Salvar(caminhoDestino, Encoding.UTF8.GetBytes(conteudo), sobrescrever);
        }

        /// <summary>
        /// Salva o stream em um arquivo.
        /// </summary>
        /// <param name="caminhoDestino">Caminho destino</param>
        /// <param name="conteudo">Stream.</param>
        /// <param name="sobrescrever">Se deve ou não sobrescrever o arquivo caso já exista.</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        public string Salvar(string caminhoDestino, Stream conteudo, bool sobrescrever)
        {
            // Unlike the byte[] overload, the parent folder is not created here, so a missing
            // folder throws.
            caminhoDestino = sobrescrever ? caminhoDestino : ObterUmNomeDeArquivoInexistente(caminhoDestino);

            using (var file = new FileStream(caminhoDestino, FileMode.Create, FileAccess.Write))
            {
                // Copies from the stream's current position to its end; the caller must rewind it
                // first.
                conteudo.CopyTo(file);
            }

            return caminhoDestino;
        }

        /// <summary>
        /// Salva os dados em um arquivo.
        /// Caso o caminho de destino não exista, o método criará todos os diretórios (de forma recursiva) e o arquivo no final.
        /// </summary>
        /// <param name="caminhoDestino">Caminho destino</param>
        /// <param name="conteudo">Conteúdo do documento.</param>
        /// <param name="sobrescrever">Se deve ou não sobrescrever o arquivo caso já exista.</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        public virtual string Salvar(string caminhoDestino, byte[] conteudo, bool sobrescrever)
        {        
            // UNC paths skip folder creation; the collision check follows sobrescrever for both.
            caminhoDestino = sobrescrever ? caminhoDestino : ObterUmNomeDeArquivoInexistente(caminhoDestino);
            if (CaminhoDeSalvamentoForDeRede(caminhoDestino))
                SalvarEmDispositivo(caminhoDestino, conteudo);
            else    
            {
                CriarDiretorioDestino(caminhoDestino);
                File.WriteAllBytes(caminhoDestino, conteudo);                
            }
            return caminhoDestino;
        }

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        public virtual void Salvar(Arquivo arquivo, string caminho)
        {
            // An empty Arquivo is skipped silently; when written, it always overwrites.
            if (arquivo.Tamanho != 0)
                Salvar(Path.Combine(caminho, arquivo.Nome), arquivo.Conteudo, true);
        }

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        public virtual string SalvarEmArvore(string caminhoDestino, string conteudo)
        {
            return SalvarEmArvore(caminhoDestino, conteudo, DateTime.Now);
        }

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        public virtual string SalvarEmArvore(string caminhoDestino, string conteudo, DateTime dataArquivo)
        {
            return SalvarEmArvore(caminhoDestino, conteudo, dataArquivo, false);
        }

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        public virtual string SalvarEmArvore(string caminhoDestino, string conteudo, DateTime dataArquivo, bool sobrescrever)
        {
            // Date folders go under the parent of caminhoDestino, and the file keeps its name.
            var caminhoArvore = criadorDiretorio.CriarEmEstruturaArvore(Directory.GetParent(caminhoDestino).FullName, dataArquivo);
            return Salvar(Path.Combine(caminhoArvore, Path.GetFileName(caminhoDestino)), conteudo, sobrescrever);
        }

        [Obsolete("Utilizar o método 'Salvar' com o parâmetro 'Sobrescrever' valor true")]
        public virtual void Sobrescrever(string caminhoDestino, byte[] conteudo)
        {
            Salvar(caminhoDestino, conteudo, true);
        }

        #endregion

        private string ObterUmNomeDeArquivoInexistente(string caminhoDestino)
        {
            return movedorArquivo.BuscarDestino(caminhoDestino);
        }

        private void CriarDiretorioDestino(string caminhoDestino)
        {
            // Directory.GetParent returns null for a root path, so a destination such as "C:\"
            // throws here.
            criadorDiretorio.CriarSeNaoExistir(Directory.GetParent(caminhoDestino).FullName);            
        }

        void SalvarEmDispositivo(string caminhoDestino, byte[] conteudo)
        {
            // FileShare.None holds the file exclusively while writing; FileMode.Create truncates
            // an existing one.
            SafeFileHandle handle = CreateFile(caminhoDestino, FileAccess.Write, FileShare.None, IntPtr.Zero,
                                               FileMode.Create, FileAttributes.Normal, IntPtr.Zero);

            if (!handle.IsInvalid) {
                using (var stream = new FileStream(handle, FileAccess.Write)) {
                    stream.Write(conteudo, 0, conteudo.Length);
                    // Close inside the using is redundant but harmless; disposing the stream also
                    // releases the handle.
                    stream.Close();
                }
            }
            else {
                // The HRESULT is taken right after the failed call so no later call can overwrite
                // the last-error value.
                throw new InvalidOperationException(string.Format("Não foi possível salvar um arquivo de rede. O Código do Erro é: {0}", Marshal.GetHRForLastWin32Error()));    
            }
        }

        private bool CaminhoDeSalvamentoForDeRede(string caminhoDestino)
        {
            try
            {
                // A relative path throws UriFormatException and is treated as local; only absolute
                // \\server\share paths count as network paths.
                var uri = new Uri(caminhoDestino);
                return uri.IsUnc;
            }
            catch (Exception) {
                return false;
            }
        }
    }

    public class StreamWriterISO88591 : StreamWriter
    {
        public StreamWriterISO88591(Stream stream) : base(stream, Encoding.GetEncoding("iso-8859-1")){}
        public StreamWriterISO88591(string path) : base(path, false, Encoding.GetEncoding("iso-8859-1")){}
        public StreamWriterISO88591(string path, bool append) : base(path, append, Encoding.GetEncoding("iso-8859-1")){}
        /// <summary>
        /// The base constructors are given ISO-8859-1, so the bytes written match the reported
        /// Encoding.
        /// </summary>
        public override Encoding Encoding { get { return Encoding.GetEncoding("iso-8859-1"); }}
    }

    public class StreamWriterUTF8 : StreamWriter
    {
        public StreamWriterUTF8(string path) : base(path){}
        public StreamWriterUTF8(string path, bool append) : base(path, append){}
        /// <summary>
        /// The reported encoding has no byte-order mark. The base constructors used here also write
        /// UTF-8 without one.
        /// </summary>
        public override Encoding Encoding { get { return new UTF8Encoding(false); }}
    }
}

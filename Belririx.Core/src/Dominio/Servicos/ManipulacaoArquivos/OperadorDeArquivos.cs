/*
 * Wraps file-system operations: existence checks, listing, deletion, moving and saving. The "tree"
 * variants first build a directory structure through CriadorDiretorio and then save or move into
 * it. When a save or move must not overwrite, it picks a free name: Mover uses the private
 * BuscarDestino, which appends a timestamp and a random number, while Salvar delegates to
 * MovedorArquivo.BuscarDestino. Byte content aimed at a UNC path is written through a handle from
 * the Win32 CreateFile call; other paths go through File.WriteAllBytes after the parent folder is
 * created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Belririx.Core.Exceptions.BelririxCommons;
using Microsoft.Win32.SafeHandles;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class OperadorDeArquivos : IOperadorDeArquivos
    {
        private readonly MovedorArquivo movedorArquivo;
        private readonly CriadorDiretorio criadorDiretorio;

        public OperadorDeArquivos()
        {
            criadorDiretorio = new CriadorDiretorio();
            movedorArquivo = new MovedorArquivo();
        }

        /// <summary>
        /// Native CreateFile import, used only by SalvarEmDispositivo. The enum arguments are
        /// marshalled as unsigned 32-bit values, and SetLastError lets the failure code be read
        /// afterwards through Marshal.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern SafeFileHandle CreateFile(
            string fileName,
            [MarshalAs(UnmanagedType.U4)]FileAccess fileAccess,
            [MarshalAs(UnmanagedType.U4)]FileShare fileShare,
            System.IntPtr securityAttributes,
            [MarshalAs(UnmanagedType.U4)]FileMode creationDisposition,
            [MarshalAs(UnmanagedType.U4)]FileAttributes flagsAndAttributes,
            System.IntPtr template);

        public bool ArquivoExiste(string caminhoArquivo)
        {
            return File.Exists(caminhoArquivo);
        }

        public string[] ObterArquivos(string caminhoPasta, string padrao)
        {
            // A missing folder yields an empty array instead of the DirectoryNotFoundException
            // that Directory.GetFiles would throw.
            return Directory.Exists(caminhoPasta) ? Directory.GetFiles(caminhoPasta, padrao) : new List<string>().ToArray();
        }

        public void ExcluirArquivo(string caminhoArquivo)
        {
            File.Delete(caminhoArquivo);
        }

        public void ExcluirArquivoSeExistir(string caminhoArquivo)
        {
            if (ArquivoExiste(caminhoArquivo))
                ExcluirArquivo(caminhoArquivo);
        }

        public string MoverEmArvore(string caminhoArquivoOrigem, string caminhoArquivoDestino)
        {
            // The structure is built under the parent of the requested destination. The file name
            // is then joined to whatever folder CriarEmEstruturaArvore returns, so the final path
            // can differ from caminhoArquivoDestino.
            var caminhoDestino = criadorDiretorio.CriarEmEstruturaArvore(Directory.GetParent(caminhoArquivoDestino).FullName);
            
           return Mover(caminhoArquivoOrigem,
                                Path.Combine(caminhoDestino,
                                             Path.GetFileName(caminhoArquivoDestino)), false,
                                             true);
        }

        /// <summary>
        /// Returns the path where the file actually ended up. This differs from the request when
        /// sobrescrever is false and the destination already exists.
        /// </summary>
        public string Mover(string caminhoArquivoOrigem, string caminhoArquivoDestino, bool sobrescrever = false, bool criarDiretorioDestino = false)
        {
            var diretorioDestino = Path.GetDirectoryName(caminhoArquivoDestino);

            if (criarDiretorioDestino)
                CriarDiretorio(diretorioDestino);

            // When criarDiretorioDestino is false and the folder is absent, this throws
            // DiretorioNaoEncontradoException naming both paths before any file is touched.
            if (!DiretorioExiste(diretorioDestino))
                throw new DiretorioNaoEncontradoException(diretorioDestino, string.Format("mover o arquivo '{0}' para '{1}'", caminhoArquivoOrigem, caminhoArquivoDestino));

            if (!sobrescrever)
            {
                // File.Move refuses an existing target, so a taken name is first replaced by one
                // that carries the current timestamp and a random suffix.
                caminhoArquivoDestino = BuscarDestino(caminhoArquivoDestino);
                File.Move(caminhoArquivoOrigem, caminhoArquivoDestino);
            }
            else
            {
                // Overwriting is done as copy-then-delete because the two-argument File.Move
                // cannot replace an existing file. If the copy throws, the source stays where it
                // was.
                File.Copy(caminhoArquivoOrigem, caminhoArquivoDestino, sobrescrever);
                ExcluirArquivo(caminhoArquivoOrigem);
            }

            return caminhoArquivoDestino;
        }

        public void CriarDiretorio(string caminhoDiretorio)
        {
            if (!DiretorioExiste(caminhoDiretorio))
                Directory.CreateDirectory(caminhoDiretorio);
        }

        public bool DiretorioExiste(string caminhoDiretorio)
        {
            return Directory.Exists(caminhoDiretorio);
        }

        public string SalvarEmArvore(string caminhoDestino, string conteudo)
        {
            // Uses the current time as the date given to the tree builder, and never overwrites.
            return SalvarEmArvore(caminhoDestino, conteudo, DateTime.Now);
        }

        public string SalvarEmArvore(string caminhoDestino, string conteudo, DateTime dataArquivo)
        {
            return SalvarEmArvore(caminhoDestino, conteudo, dataArquivo, false);
        }

        public string SalvarEmArvore(string caminhoDestino, string conteudo, DateTime dataArquivo, bool sobrescrever)
        {
            var caminhoNovo = criadorDiretorio.CriarEmEstruturaArvore(Directory.GetParent(caminhoDestino).FullName,
                                                        dataArquivo);

            // Goes through the string overload to the byte-array Salvar, so the parent folder of
            // the final path is created again if missing and UNC detection applies.
            return Salvar(Path.Combine(caminhoNovo, Path.GetFileName(caminhoDestino)), conteudo, sobrescrever);
        }

        public string SalvarEmArvore(string caminhoArquivoDestino, Stream conteudoArquivo, DateTime dataArquivo, bool sobrescrever)
        {
            var caminhoNovo = criadorDiretorio.CriarEmEstruturaArvore(Directory.GetParent(caminhoArquivoDestino).FullName, dataArquivo);

            // The Stream overload of Salvar neither creates folders nor checks for UNC paths. It
            // relies on CriarEmEstruturaArvore having produced the folder.
            return Salvar(Path.Combine(caminhoNovo, Path.GetFileName(caminhoArquivoDestino)), conteudoArquivo, sobrescrever);
        }

        public string SalvarEmArvore(string caminhoArquivoDestino, byte[] conteudoArquivo, DateTime dataArquivo, bool sobrescrever)
        {
            var caminhoNovo = criadorDiretorio.CriarEmEstruturaArvore(Directory.GetParent(caminhoArquivoDestino).FullName, dataArquivo);

            return Salvar(Path.Combine(caminhoNovo, Path.GetFileName(caminhoArquivoDestino)), conteudoArquivo, sobrescrever);
        }

        public string Salvar(string caminhoDestino, string conteudo, bool sobrescrever)
        {
            // Content is encoded as UTF-8; Encoding.GetBytes emits no byte-order mark.
            return Salvar(caminhoDestino, System.Text.Encoding.UTF8.GetBytes(conteudo), sobrescrever);
        }

        public string Salvar(string caminhoDestino, Stream conteudo, bool sobrescrever)
        {
            // When sobrescrever is false the name comes from MovedorArquivo, so callers must use
            // the returned path.
            caminhoDestino = sobrescrever ? caminhoDestino : ObterUmNomeDeArquivoInexistente(caminhoDestino);

            // FileMode.Create truncates an existing file. Copying starts at the stream's current
            // position, and conteudo is not disposed here.
            using (var file = new FileStream(caminhoDestino, FileMode.Create, FileAccess.Write))
            {
                conteudo.CopyTo(file);
            }
            
            return caminhoDestino;
        }

        public string Salvar(string caminhoDestino, byte[] conteudo, bool sobrescrever)
        {
            caminhoDestino = sobrescrever ? caminhoDestino : ObterUmNomeDeArquivoInexistente(caminhoDestino);
            // For a UNC path such as \\servidor\pasta\a.xml the parent folder is not created. The
            // write goes straight to a native handle and fails if the folder is missing.
            if (CaminhoDeSalvamentoForDeRede(caminhoDestino))
                SalvarEmDispositivo(caminhoDestino, conteudo);
            else
            {
                CriarDiretorioDestino(caminhoDestino);
                File.WriteAllBytes(caminhoDestino, conteudo);
            }

            return caminhoDestino;
        }

        public void Salvar(Arquivo arquivo, string caminho)
        {
            // An Arquivo whose Tamanho is zero writes nothing. Otherwise it is saved under caminho
            // with its own Nome, replacing any existing file.
            if (arquivo.Tamanho != 0)
                Salvar(Path.Combine(caminho, arquivo.Nome), arquivo.Conteudo, true);
        }

        public byte[] LerArquivo(string caminhoArquivo)
        {
            return File.ReadAllBytes(caminhoArquivo);
        }

        public Stream LerStream(string caminhoArquivo)
        {
            // The caller owns the returned stream and must dispose it to release the file.
            var stream = new FileStream(caminhoArquivo, FileMode.Open, FileAccess.Read);

            return stream;
        }

        public string[] ObterDiretorios(string diretorioRoot)
        {
            return Directory.GetDirectories(diretorioRoot);
        }

        public string[] LerLinhas(string caminhoArquivo)
        {
            return File.ReadAllLines(caminhoArquivo);
        }

        private bool CaminhoDeSalvamentoForDeRede(string caminhoDestino)
        {
            // A relative path makes the Uri constructor throw, which is treated as not being a
            // network path. Local absolute paths parse as file URIs with IsUnc false.
            try
            {
                Uri uri = new Uri(caminhoDestino);

                return uri.IsUnc;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        private string ObterUmNomeDeArquivoInexistente(string caminhoDestino)
        {
            return movedorArquivo.BuscarDestino(caminhoDestino);
        }

        private void CriarDiretorioDestino(string caminhoDestino)
        {
            criadorDiretorio.CriarSeNaoExistir(Directory.GetParent(caminhoDestino).FullName);
        }

        private void SalvarEmDispositivo(string caminhoDestino, byte[] conteudo)
        {
            // The file is opened for exclusive write with FileShare.None, and FileMode.Create
            // replaces an existing file.
            SafeFileHandle handle = CreateFile(caminhoDestino, FileAccess.Write, FileShare.None, System.IntPtr.Zero,
                                               FileMode.Create, FileAttributes.Normal, System.IntPtr.Zero);

            if (!handle.IsInvalid)
            {
                using (FileStream fs = new FileStream(handle, FileAccess.Write))
                {
                    fs.Write(conteudo, 0, conteudo.Length);
                    fs.Close();
                }
            }
            else
                throw new System.InvalidOperationException(
                    string.Format("Não foi possível salvar um arquivo de rede. O Código do Erro é: {0}",
                                  Marshal.GetHRForLastWin32Error()));
        }

        private string BuscarDestino(string destino)
        {
            return ArquivoExiste(destino) ? GeraAleatoriedade(destino) : destino;
        }

        private string GeraAleatoriedade(string destino)
        {
            // The seed is only the millisecond component of the current time, a value from 0 to
            // 999.
            var random = new System.Random(System.DateTime.Now.Millisecond);

            // For nota.xml the result, in the same folder, is nota_ followed by the date and time
            // down to at most six fractional-second digits (FFFFFF drops trailing zeros), an
            // underscore, a number from 0 to 999998, and .xml.
            destino = Path.Combine(Path.GetDirectoryName(destino),
                                   Path.GetFileNameWithoutExtension(destino) +
                                   System.DateTime.Now.ToString("_yyyy.MM.dd_HH.mm.ss.FFFFFF_") +
                                   random.Next(999999) + Path.GetExtension(destino));

            return destino;
        }

        public FileInfo[] ObterFileInfos(string caminhoDiretorio, string padrao)
        {
            var diretorioInfo = new DirectoryInfo(caminhoDiretorio);
            
            // Unlike ObterArquivos, a missing folder makes DirectoryInfo.GetFiles throw.
            return diretorioInfo.GetFiles(padrao);
        }
    }
}

/*
 * General file-system contract: existence checks, listing, deletion, reading as bytes, Stream or
 * lines, and saving text, bytes or a Stream to a plain path or in a tree layout. Saves and moves
 * return a string.
 */
using System;
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface IOperadorDeArquivos
    {
        bool ArquivoExiste(string caminhoArquivo);
        string[] ObterArquivos(string caminhoPasta, string padrao);
        void ExcluirArquivo(string caminhoArquivo);
        /// <summary>
        /// By default Mover neither overwrites nor creates the destination directory.
        /// </summary>
        string Mover(string caminhoArquivoOrigem, string caminhoArquivoDestino, bool sobrescrever = false, bool criarDiretorioDestino = false);
        string MoverEmArvore(string caminhoArquivoOrigem, string caminhoArquivoDestino);
        bool DiretorioExiste(string caminhoDiretorio);
        void CriarDiretorio(string caminhoDiretorio);
        void ExcluirArquivoSeExistir(string caminhoArquivo);
        /// <summary>
        /// The tree overloads build up from content only, to content with a date, to date plus
        /// overwrite flag. byte[] and Stream content exist only in the full four-argument form.
        /// </summary>
        string SalvarEmArvore(string caminhoDestino, string conteudo);
        string SalvarEmArvore(string caminhoDestino, string conteudo, System.DateTime dataArquivo);
        string SalvarEmArvore(string caminhoDestino, string conteudo, DateTime dataArquivo, bool sobrescrever);
        string SalvarEmArvore(string caminhoArquivoDestino, byte[] conteudoArquivo, DateTime dataArquivo, bool sobrescrever);
        string SalvarEmArvore(string caminhoArquivoDestino, Stream conteudoArquivo, DateTime dataArquivo, bool sobrescrever);
        /// <summary>
        /// Plain saves always take an explicit sobrescrever, with no default.
        /// </summary>
        string Salvar(string caminhoDestino, string conteudo, bool sobrescrever);
        string Salvar(string caminhoDestino, byte[] conteudo, bool sobrescrever);
        string Salvar(string caminhoDestino, Stream conteudo, bool sobrescrever);
        /// <summary>
        /// Unlike the other Salvar overloads, this one returns nothing and takes the concrete
        /// Arquivo class.
        /// </summary>
        void Salvar(Arquivo arquivo, string caminho);
        byte[] LerArquivo(string caminhoArquivo);
        Stream LerStream(string caminhoArquivo);
        string[] ObterDiretorios(string diretorioRoot);
        string[] LerLinhas(string caminhoArquivo);
        FileInfo[] ObterFileInfos(string caminhoDiretorio, string padrao);
    }
}

/*
 * Saving contract in which only SalvarTexto and Sobrescrever remain current. Every Salvar and
 * SalvarEmArvore overload is marked obsolete with a message that points to OperadorDeArquivos.
 */
using System;
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface ISalvadorArquivo
    {
        string SalvarTexto(string caminhoDestino, string conteudo);
        string SalvarTexto(string caminhoDestino, string conteudo, bool sobrescrever);
        
        /// <summary>
        /// IOperadorDeArquivos declares flagged Salvar overloads for string, byte[] and Stream and
        /// a void Salvar(Arquivo, string). The overloads here that lack the sobrescrever flag have
        /// no counterpart there.
        /// </summary>
        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        string Salvar(string caminhoDestino, string conteudo);

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        string Salvar(string caminhoDestino, byte[] conteudo);

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        string Salvar(string caminhoDestino, Stream conteudo);

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        void Salvar(Arquivo arquivo, string caminho);

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        string Salvar(string caminhoDestino, string conteudo, bool sobrescrever);

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        string Salvar(string caminhoDestino, byte[] conteudo, bool sobrescrever);

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        string Salvar(string caminhoDestino, Stream conteudo, bool sobrescrever);

        /// <summary>
        /// Each of the three obsolete tree saves has a same-signature counterpart on
        /// IOperadorDeArquivos.
        /// </summary>
        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        string SalvarEmArvore(string caminhoDestino, string conteudo);

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        string SalvarEmArvore(string caminhoDestino, string conteudo, DateTime dataArquivo);

        [Obsolete("Utilizar esse método na classe OperadorDeArquivos")]
        string SalvarEmArvore(string caminhoDestino, string conteudo, DateTime dataArquivo, bool sobrescrever);
        /// <summary>
        /// Takes a path and bytes and returns nothing, unlike the string-returning saves.
        /// </summary>
        void Sobrescrever(string caminhoDestino, byte[] conteudo);

    }
}

/*
 * Deletes files older than a number of days from a folder tree, matching them by wildcard filters.
 * Subfolders left holding no files are removed. Excluir recurses into every subfolder before
 * handling the current folder's own files.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class ExclusorArquivos : IExclusorArquivos
    {
        /// <summary>
        /// Exclui um arquivo caso ele exista
        /// </summary>
        /// <param name="nomeArquivo">Caminho do arquivo</param>
        public virtual void ExcluirArquivo(string nomeArquivo)
        {
            if (File.Exists(nomeArquivo))
                File.Delete(nomeArquivo);
        }

        public virtual void Excluir(string diretorioBase, int qtdDiasUltimaModificacao = 0)
        {
            Excluir(diretorioBase, new List<string>() { "*.*" }, qtdDiasUltimaModificacao);
        }

        public virtual void Excluir(string diretorioBase, IList<string> filtros, int qtdDiasUltimaModificacao = 0)
        {
            //qtdDiasUltimaModificacao = 0 equivale a zero dia
            var dataParaExclusao = DateTime.Now.AddDays(qtdDiasUltimaModificacao * -1);

            var subdirs = Directory.GetDirectories(diretorioBase);
            foreach (var subdirectory in subdirs)
            {
                // Age is read before the recursion, because deleting files inside would update the
                // folder's write time and keep it from being removed.
                var excluirVazio = (new DirectoryInfo(subdirectory).LastWriteTime < dataParaExclusao);

                Excluir(subdirectory, filtros, qtdDiasUltimaModificacao);

                // Only files are counted, so empty nested folders do not block removal. A folder
                // holding any file that matches no filter is kept.
                if (excluirVazio && Directory.GetFiles(subdirectory, "*.*", SearchOption.AllDirectories).Length == 0)
                {
                    Directory.Delete(subdirectory, true);
                }
            }

            foreach (var filtro in filtros)
            {
                var files = Directory.GetFiles(diretorioBase, filtro);
                foreach (var file in files)
                {
                    FileInfo infoArq = new FileInfo(file);
                    if (infoArq.LastWriteTime < dataParaExclusao)
                        File.Delete(file);
                }
            }
        }         
    }
}

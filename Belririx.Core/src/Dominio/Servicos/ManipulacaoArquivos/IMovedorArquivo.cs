/*
 * Declares moving files with or without overwrite and in a tree layout, plus the destination
 * helpers BuscarDestino and GeraAleatoriedade.
 */
using System;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface IMovedorArquivo
    {
        string Mover(string origem, string destino, bool sobreecrever);
        string Mover(string origem, string destino);
        string MoverEmArvore(string origem, string destino);
        /// <summary>
        /// The copies are obsolete in favor of CopiadorArquivo. ICopiadorArquivo's CopiarEmArvore
        /// takes a separate file name, whereas this two-argument form does not.
        /// </summary>
        [Obsolete("Método Obsoleto. Usar método Copiar do CopiadorArquivo")]
        string Copiar(string origem, string destino);
        [Obsolete("Método Obsoleto. Usar método Copiar do CopiadorArquivo")]
        string Copiar(string origem, string destino, bool sobreescrever);
        [Obsolete("Método Obsoleto. Usar método CopiarEmArvore do CopiadorArquivo")]
        string CopiarEmArvore(string origem, string destino);
        string BuscarDestino(string destino);
        string GeraAleatoriedade(string destino);
    }
}

/*
 * Disposable file contract that exposes its content as a Stream and its size as an int.
 */
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface IArquivo:System.IDisposable 
    {
        Stream Conteudo { get; }
        int Tamanho { get; }
    }
}

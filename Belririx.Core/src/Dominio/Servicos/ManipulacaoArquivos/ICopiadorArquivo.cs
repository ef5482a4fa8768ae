/*
 * Declares string-returning copies, with or without an overwrite flag, and a tree copy that takes
 * the destination folder and file name separately.
 */
namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface ICopiadorArquivo
    {
        string Copiar(string origem, string destino, bool sobreescrever);
        string Copiar(string origem, string destino);
        string CopiarEmArvore(string origem, string pastaDestino, string nomeArquivoDestino);
    }
}

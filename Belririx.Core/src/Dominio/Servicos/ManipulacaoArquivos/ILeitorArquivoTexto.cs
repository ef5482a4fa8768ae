/*
 * Stateful text reader contract: open by path or IArquivo with an optional encoding name, read a
 * line or everything, then close.
 */
namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface ILeitorArquivoTexto
    {
        void AbrirArquivo(string arquivoTxt, string encoding = null);
        void AbrirArquivo(IArquivo arquivo, string encoding = null);
        void FecharArquivo();
        string LerLinha();
        string LerTodoTexto();
    }
}

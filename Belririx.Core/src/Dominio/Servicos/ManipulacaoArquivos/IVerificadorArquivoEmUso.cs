/*
 * Declares an in-use check for a path and a wait for release bounded by an int timeOut.
 */
namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface IVerificadorArquivoEmUso
    {
        bool ArquivoEmUso(string pathArquivo);
        bool AguardarArquivoSerLiberado(string pathArquivo, int timeOut);
    }
}

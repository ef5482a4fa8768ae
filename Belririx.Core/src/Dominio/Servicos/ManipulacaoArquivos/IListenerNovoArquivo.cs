/*
 * Callback that receives a path string; IMonitoradorDeDiretorio.AdicionarListener takes instances
 * of it.
 */
namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface IListenerNovoArquivo
    {
        void Notificar(string path);
    }
}

/*
 * Declares watching a directory for a pattern that defaults to "*.txt" with a
 * tempoEsperaNotificacao of 10000, registering listeners, and declares Dispose directly.
 */
namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface IMonitoradorDeDiretorio
    {
        void Monitorar(string path, string monitorarFormato = "*.txt", int tempoEsperaNotificacao = 10000);
        string Diretorio { get; }
        void AdicionarListener(IListenerNovoArquivo listenerNovoArquivo);
        void Dispose();
    }
}

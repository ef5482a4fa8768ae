/*
 * Windows service contract: read-only name, path, executable, start mode and state flags; start,
 * stop and restart with or without an explicit name; a disabled check; and a StatusServico result.
 */
namespace Belririx.Core.Windows
{
    public interface IBuscadorInformacoesServico
    {
        string NomeServico { get; }
        string CaminhoExecucao { get; }
        string NomeExecutavel { get; }
        bool EstaRodando { get; }
        bool EstaParado { get; }
        bool EstaInstalado { get; }
        string ModoInicializacao { get; }

        void AtivarServico();
        void AtivarServico(string nome);
        void PararServico();
        void PararServico(string nome);
        void ReiniciarServico();
        void ReiniciarServico(string nome);
        bool Desabilitado();
        StatusServico ObterStatus();
    }
}

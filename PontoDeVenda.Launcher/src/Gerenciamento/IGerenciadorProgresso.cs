/*
 * Callbacks that report launch progress: each start step, then success or failure.
 */
namespace PontoDeVenda.Launcher.Gerenciamento
{
	public interface IGerenciadorProgresso
	{
		void IniciandoPdv();

		void IniciandoChrome();

		void ErroAoIniciar();

		void SucessoAoIniciar();
	}
}

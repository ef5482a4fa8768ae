/*
 * Saves the given configuration, runs the deploy scripts, then starts NHibernate with the
 * point-of-sale mappings. Saving must come first because the deploy step reloads the stored
 * configuration. A deploy failure throws before NHibernate is started.
 */
using Varejo.BancoDados.Setup;

namespace PontoDeVenda.Setup.Banco
{
    public interface IInicializadorConfiguracaoBanco
    {
        void Inicializar(ConfiguracaoBanco configuracaoBanco);
    }

    public class InicializadorConfiguracaoBanco : IInicializadorConfiguracaoBanco
    {

        public void Inicializar(ConfiguracaoBanco configuracaoBanco)
        {
            ArmazenadorConfiguracaoBanco.Salvar(configuracaoBanco);
            ExecutorDbDeployPontoDeVenda.Executar();
            InicializadorNHibernate.Inicializar(new AssembliesMapeamentoPontoDeVenda());
        }
    }

}

/*
 * Registers ConfiguracaoBancoVarejo as a singleton IConfiguracaoBanco. It holds no state and
 * passes each Obter call to ArmazenadorConfiguracaoBanco.Carregar, which can return null when no
 * configuration is stored.
 */
using Varejo.BancoDados.Setup;
using Varejo.Core.IoC;

namespace PontoDeVenda.Setup
{
    public class InstaladorPontoDeVendaSetup : IInstaladorIoC
    {

        public void Instalar(IContainerIoC container)
        {
            container.Registrar<IConfiguracaoBanco, ConfiguracaoBancoVarejo>(true);
        }

    }

    public class ConfiguracaoBancoVarejo : IConfiguracaoBanco
    {

        public ConfiguracaoBanco Obter()
        {
            return ArmazenadorConfiguracaoBanco.Carregar();
        }
    }

}

/*
 * Contract for getting the database configuration through one parameterless call.
 */
using Varejo.BancoDados.Setup.Mapeamentos;

namespace Varejo.BancoDados.Setup
{
    public interface IConfiguracaoBanco
    {
        ConfiguracaoBanco Obter();
    }
}

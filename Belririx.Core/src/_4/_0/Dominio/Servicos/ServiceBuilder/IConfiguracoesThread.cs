/*
 * Declares one parameterless Configurar step with no result.
 */
namespace Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder
{
    public interface IConfiguracoesThread
    {
        void Configurar();
    }
}

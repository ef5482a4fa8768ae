/*
 * Declares one parameterless Executar; IExecutorServico keys ServicosSistema by this type.
 */
namespace Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder
{
    public interface IServicoGenerico
    {
        void Executar();
    }
}

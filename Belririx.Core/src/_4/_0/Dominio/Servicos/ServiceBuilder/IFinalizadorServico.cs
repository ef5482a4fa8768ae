/*
 * Declares two parameterless steps, SinalizarParaFinalizar and FinalizarSeSinalizado.
 */
namespace Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder
{
    public interface IFinalizadorServico
    {
        void SinalizarParaFinalizar();
        void FinalizarSeSinalizado();
    }
}

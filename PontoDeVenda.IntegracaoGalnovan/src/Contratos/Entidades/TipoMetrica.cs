/*
 * Fixed numeric codes for each kind of count that AtualizarMetricas adds to a MetricasViewModel.
 */
using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades
{
    public enum TipoMetrica
    {
        MetricaEmpresa = 1,
        MetricaConsumidor = 2,
        MetricaProduto = 3,
        MetricaTransacao = 4,
        MetricaVenda = 5,
        MetricaVendedor = 6
    }
}

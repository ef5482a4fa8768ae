using Belririx.Core._4._0.Extensions;

namespace PontoDeVenda.Dominio.Impostos
{
    /// <summary>
    /// ICMS on the base reduced by the reduction percentage; e.g. base 100.00, reduction 20% and
    /// rate 18% give 80.00 × 18% = 14.40. The FCP uses the same reduced base.
    /// </summary>
    internal class CalculadoraICMS : ICalculadoraICMS
    {
        public decimal CalcularICMS(ICMS icms)
        {
            return (CalcularBaseReduzida(icms) * icms.Aliquota / 100).EmDinheiro();
        }

        public decimal? CalcularFCP(ICMS icms)
        {
            if (!icms.AliquotaFCP.HasValue)
                return null;

            return (CalcularBaseReduzida(icms) * icms.AliquotaFCP.Value / 100).EmDinheiro();
        }

        internal static decimal CalcularBaseReduzida(ICMS icms)
        {
            return (icms.ValorBaseCalculo * (100 - (icms.PercentualReducaoBaseCalculo ?? 0)) / 100).EmDinheiro();
        }
    }
}

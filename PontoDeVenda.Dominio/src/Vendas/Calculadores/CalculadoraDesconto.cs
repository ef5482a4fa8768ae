using Belririx.Core._4._0.Extensions;

namespace PontoDeVenda.Dominio.Vendas.Calculadores
{
    /// <summary>
    /// Turns a discount given in percent or in reais into reais, in cents.
    /// </summary>
    public class CalculadoraDesconto
    {
        /// <summary>
        /// A percentage wins over a value in reais; with neither the result is null (no discount).
        /// E.g. 30.00 with 10% gives 3.00; 30.00 with 2.50 in reais gives 2.50.
        /// </summary>
        public decimal? Calcular(decimal valor, decimal? descontoPercentual, decimal? descontoEmReais)
        {
            if (descontoPercentual.HasValue)
                return CalcularDescontoAplicado(valor, descontoPercentual.Value);

            if (descontoEmReais.HasValue)
                return descontoEmReais.Value.EmDinheiro();

            return null;
        }

        public decimal CalcularDescontoAplicado(decimal valor, decimal percentual)
        {
            return (valor * percentual / 100).EmDinheiro();
        }
    }
}

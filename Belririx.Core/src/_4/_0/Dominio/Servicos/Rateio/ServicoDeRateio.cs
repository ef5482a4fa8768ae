using System.Collections.Generic;
using System.Linq;
using Belririx.Core._4._0.Extensions;

namespace Belririx.Core._4._0.Dominio.Servicos.Rateio
{
    public class ServicoDeRateio
    {
        /// <summary>
        /// Realiza o Rateio sobre os Pesos. (Estamos utilizando o modelo de divisão aritmética). O peso pode ser calculado por qualquer fator.
        /// </summary>
        /// <param name="valorRateio">Valor a ser Rateado entre os pesos</param>
        /// <param name="pesos">Tabela de Pesos</param>
        /// <returns>Lista de Valores Rateados. A ordem dos itens retornados estão na mesma ordem dos pesos passados</returns>
        public IList<decimal> RatearValor(decimal valorRateio, IList<decimal> pesos)
        {
            // A null weight list yields an empty list rather than an exception.
            if (pesos == null)
                return new List<decimal>();

            IList<decimal> valoresRateados = new List<decimal>(pesos.Count);
            // Negative weights count toward this total, so mixed signs can shrink it to zero or
            // below.
            decimal pesoTotal = pesos.Sum();

            // A zero or negative total skips the split entirely, which also avoids dividing by
            // zero below.
            if (pesos.Count > 0 && pesoTotal > decimal.Zero)
            {
                RatearValor(valorRateio, pesos, valoresRateados, pesoTotal);
            }

            // When the split was skipped, this pads the result with zeros so it still has one
            // entry per weight.
            return ReturnValoresRateados(valoresRateados, pesos.Count);
        }

        /// <summary>
        /// Realiza o rateio sobre os Pesos e aplica a sobra do arredomento para o item de maior Valor.
        /// </summary>
        /// <param name="valorRateio"></param>
        /// <param name="pesos"></param>
        /// <param name="aplicarSobraParaRateioDeMaiorValor"></param>
        /// <returns>Lista de Valores Rateados. A ordem dos itens retornados estão na mesma ordem dos pesos passados</returns>
        public IList<decimal> RatearValor(decimal valorRateio, IList<decimal> pesos, bool aplicarSobraParaRateioDeMaiorValor)
        {
            // This overload already corrects the cent residue, so the sums usually match here and
            // this block seldom runs.
            IList<decimal> valoresRateados = RatearValor(valorRateio, pesos);
            decimal valorTotalRateado = valoresRateados.Sum();

            if (aplicarSobraParaRateioDeMaiorValor && valoresRateados.Count > 0 && valorTotalRateado != valorRateio)
            {
                decimal valorMaiorAtual = valoresRateados.Max();
                // IndexOf picks the first occurrence, so ties go to the earliest item.
                int indexValorMaiorAtual = valoresRateados.IndexOf(valorMaiorAtual);
                // The signed leftover is added, so it is subtracted when the split total
                // exceeds the amount.
                decimal valorSobra = valorRateio - valorTotalRateado;
                valorMaiorAtual = valorMaiorAtual + valorSobra;
                valoresRateados[indexValorMaiorAtual] = valorMaiorAtual;
            }

            return valoresRateados;
        }

        /// <summary>
        /// Retorna rateio baseado na quantidade de itens passado
        /// </summary>
        /// <param name="valorRateio">Valor a ser rateado</param>
        /// <param name="numeroItens">Numero maximo de itens</param>
        /// <returns></returns>
        public IList<decimal> RatearValor(decimal valorRateio, int numeroItens)
        {
            IList<decimal> valoresRateados = new List<decimal>(numeroItens);

            if (numeroItens > 0)
            {
                RatearValor(valorRateio, valoresRateados, numeroItens);
            }

            return ReturnValoresRateados(valoresRateados, numeroItens);
        }

        private void RatearValor(decimal valorRateio, IList<decimal> pesos, IList<decimal> valoresRateados, decimal pesoTotal)
        {
            // ReSharper disable once ForCanBeConvertedToForeach
            for (int indexPeso = 0; indexPeso < pesos.Count; indexPeso++)
            {
                // Each share is the item's proportion of the total. For example, 100 over weights
                // 1,1,1 gives 33.333… before rounding.
                decimal valorRateado = valorRateio * (pesos[indexPeso] / pesoTotal);
                // Shares are rounded to two decimals one at a time, so their sum can miss the
                // amount by a few cents.
                valoresRateados.Add(valorRateado.EmDinheiro(2));
            }

            VerificarValorRateio(valorRateio, valoresRateados);
        }

        private void RatearValor(decimal valorRateio, IList<decimal> valoresRateados, int numeroItens)
        {
            for (int indexPeso = 0; indexPeso < numeroItens; indexPeso++)
            {
                // Each item gets 1/n of the amount. For example, 10 over 3 gives 3.33 each,
                // leaving 0.01 to correct.
                decimal valorRateado = valorRateio * (decimal.One / numeroItens);
                valoresRateados.Add(valorRateado.EmDinheiro(2));
            }

            VerificarValorRateio(valorRateio, valoresRateados);
        }

        private void VerificarValorRateio(decimal valorRateio, IList<decimal> valoresRateados)
        {
            decimal totalRateado = valoresRateados.Sum();

            if (totalRateado != valorRateio)
                CorrigirRateio(valorRateio, valoresRateados, totalRateado);
        }

        /// <summary>
        /// This places the whole residue on the last item whose value stays non-negative after
        /// adding it. If no such item exists, the list is left unchanged.
        /// </summary>
        private void CorrigirRateio(decimal valorRateio, IList<decimal> valoresRateados, decimal totalRateado)
        {
            var residuo = valorRateio - totalRateado;

            // It walks backwards, so the last item absorbs the rounding. For example, 3.33, 3.33,
            // 3.33 becomes 3.33, 3.33, 3.34.
            for (int i = valoresRateados.Count - 1; i >= 0; i--)
            {
                decimal valorComResiduo = valoresRateados[i] + residuo;
                if (valorComResiduo >= decimal.Zero)
                {
                    valoresRateados[i] = valorComResiduo;
                    return;
                }
            }
        }

        private static IList<decimal> ReturnValoresRateados(IList<decimal> valoresRateados, int quantidadePesos)
        {
            // With a negative count, neither the count check nor the padding loop can ever match,
            // so the loop never ends.
            if (valoresRateados.Count == quantidadePesos)
            {
                return valoresRateados;
            }

            while (valoresRateados.Count != quantidadePesos)
                valoresRateados.Add(decimal.Zero);

            return valoresRateados;
        }
    }
}

/*
 * Works out a product's ICMS and FCP for a given base. It chooses the rate first and builds the
 * tax input, then takes the reduced base, the ICMS value and the FCP value from the ICMS
 * calculator. The company's state is read only when the product has no rate of its own.
 */
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Produtos;

namespace PontoDeVenda.Dominio.Impostos
{
    /// <summary>
    /// The rate is the product's own rate when it has one, otherwise the internal rate of the
    /// issuing company's state.
    /// </summary>
    internal class CalculadoraICMSParaProdutos : ICalculadoraICMSParaProdutos
    {
        private readonly ICalculadoraICMS calculadoraICMS;
        private readonly IRepositorioAliquotasICMS repositorioAliquotasICMS;
        private readonly IRepositorioEmpresa repositorioEmpresa;

        public CalculadoraICMSParaProdutos(ICalculadoraICMS calculadoraICMS, IRepositorioAliquotasICMS repositorioAliquotasICMS,
            IRepositorioEmpresa repositorioEmpresa)
        {
            this.calculadoraICMS = calculadoraICMS;
            this.repositorioAliquotasICMS = repositorioAliquotasICMS;
            this.repositorioEmpresa = repositorioEmpresa;
        }

        public ICMSCalculado CalcularICMS(Produto produto, decimal valorBaseCalculo)
        {
            // One ICMS input feeds all three figures, so the reduced base, the ICMS value and the
            // FCP value share the same rate and reduction.
            var icms = CriarICMS(produto, valorBaseCalculo);

            return new ICMSCalculado
            {
                ModalidadeBaseCalculo = ICMSCalculado.ModalidadeValorOperacao,
                ValorBaseCalculo = CalculadoraICMS.CalcularBaseReduzida(icms),
                Aliquota = icms.Aliquota,
                Valor = calculadoraICMS.CalcularICMS(icms),
                AliquotaFCP = icms.AliquotaFCP,
                ValorFCP = calculadoraICMS.CalcularFCP(icms)
            };
        }

        private ICMS CriarICMS(Produto produto, decimal valorBaseCalculo)
        {
            // Only a null personalized rate falls back to the state rate, so a personalized 0
            // stays 0. For a state without a stored rate, the repository throws instead of
            // returning a value.
            var aliquota = produto.PercentualAliquotaPersonalizada
                           ?? repositorioAliquotasICMS.ObterAliquotaInterna(repositorioEmpresa.ObterEmpresa().Endereco.Estado);

            return new ICMS
            {
                ValorBaseCalculo = valorBaseCalculo,
                Aliquota = aliquota,
                AliquotaFCP = produto.PercentualAliquotaFCP,
                PercentualReducaoBaseCalculo = produto.PercentualReducaoBaseCalculo
            };
        }
    }
}

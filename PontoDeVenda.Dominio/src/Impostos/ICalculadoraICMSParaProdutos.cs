/*
 * Computes a product's ICMS from a base value into an ICMSCalculado.
 */
using PontoDeVenda.Dominio.Produtos;

namespace PontoDeVenda.Dominio.Impostos
{
    public interface ICalculadoraICMSParaProdutos
    {
        ICMSCalculado CalcularICMS(Produto produto, decimal valorBaseCalculo);
    }
}

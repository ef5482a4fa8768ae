/*
 * Computes ICMS from the given tax data; the FCP result is nullable, while ICMS always returns a
 * decimal.
 */
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using PontoDeVenda.Dominio.Produtos;

namespace PontoDeVenda.Dominio.Impostos
{
    public interface ICalculadoraICMS
    {
        decimal CalcularICMS(ICMS icms);
        decimal? CalcularFCP(ICMS icms);
    }
}

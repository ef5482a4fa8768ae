/*
 * Returns the internal ICMS rate for a given state as a decimal.
 */
using PontoDeVenda.Dominio.Consumidores.Enderecos;

namespace PontoDeVenda.Dominio.Impostos
{
    public interface IRepositorioAliquotasICMS
    {
        decimal ObterAliquotaInterna(Estado estado);
    }
}

/*
 * Looks up the internal ICMS rate stored for a state.
 */
using Belririx.NHibernate.Repositorios;
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Dominio.Impostos
{
    internal class RepositorioAliquotasICMS : Repositorio, IRepositorioAliquotasICMS
    {
        public decimal ObterAliquotaInterna(Estado estado)
        {
            var aliquota = BuscarUm<AliquotaICMS>(a => a.Estado == estado);

            // A missing rate raises the ICMS-calculation error with the state's numeric enum
            // value, so no product is ever taxed at a default rate.
            if (aliquota == null)
                throw new ErroVarejoException(ErrosVarejo.CalculoICMS.AliquotaICMSNaoEncontrada((int)estado));

            return aliquota.Aliquota;
        }
    }
}

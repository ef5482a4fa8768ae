/*
 * Maps the internal ICMS rate per state. Precision 7 with scale 4 allows three integer digits and
 * four decimals, such as 18.0000.
 */
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Impostos
{
    public class AliquotaICMSMap : MapeamentoBase<AliquotaICMS>
    {
        public AliquotaICMSMap()
            : base("ALIQUOTA_ICMS")
        {
            Map(a => a.Estado, "ESTADO").CustomType<Estado>().Not.Nullable();
            Map(a => a.Aliquota, "ALIQUOTA").Precision(7).Scale(4).Not.Nullable();
        }
    }
}

using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Consumidores.Enderecos;

namespace PontoDeVenda.Dominio.Impostos
{
    /// <summary>
    /// Internal ICMS rate (percent) of a state. Read-only lookup data.
    /// </summary>
    public class AliquotaICMS : Entidade
    {
        public virtual Estado Estado { get; set; }

        public virtual decimal Aliquota { get; set; }
    }
}

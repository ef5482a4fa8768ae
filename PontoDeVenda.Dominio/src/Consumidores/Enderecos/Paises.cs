/*
 * Country enum with only Brasil, whose value is fixed at 1058 with its StringValue name.
 */
using Belririx.Core.Atributos;

namespace PontoDeVenda.Dominio.Consumidores.Enderecos
{
    public enum Paises
    {
        [StringValue("Brasil")]
        Brasil = 1058
    }
}

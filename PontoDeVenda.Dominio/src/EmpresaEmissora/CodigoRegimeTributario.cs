/*
 * Tax regime codes with descriptive StringValue text. The explicit values 1 to 3 are what casts
 * map to, so 0 matches no member.
 */
using Belririx.Core.Atributos;

namespace PontoDeVenda.Dominio.EmpresaEmissora
{
    public enum CodigoRegimeTributario
    {
        [StringValue("Simples nacional")]
        SimplesNacional = 1,

        [StringValue("Simples nacional com excesso de sublimite de receita bruta")]
        SimplesNacionalComExcessoSublimiteReceitaBruta = 2,

        [StringValue("Regime normal")]
        RegimeNormal = 3
    }
}

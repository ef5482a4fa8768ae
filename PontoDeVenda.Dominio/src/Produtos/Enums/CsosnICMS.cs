/*
 * ICMS CSOSN codes where each member's value is the code number itself, so casting to int yields
 * the code.
 */
namespace PontoDeVenda.Dominio.Produtos.Enums
{
    public enum CsosnICMS
    {
        /// <summary>
        /// Each long name has a CsosnNNN alias with the same value, so ToString on such a value may
        /// return either name; compare values, not names.
        /// </summary>
        TributadaSimplesNacionalSemPermissaoCredito102 = 102,
        IsencaoICMSSimplesNacionalFaixaReceitaBruta103 = 103,
        Imune300 = 300,
        NaoTributadaSimplesNacional400 = 400,
        CobradoAnteriormentePorSTOuAntecipacao500 = 500,

        // Names the note converter uses for the same codes.
        Csosn102 = TributadaSimplesNacionalSemPermissaoCredito102,
        Csosn103 = IsencaoICMSSimplesNacionalFaixaReceitaBruta103,
        Csosn300 = Imune300,
        Csosn400 = NaoTributadaSimplesNacional400,
        Csosn500 = CobradoAnteriormentePorSTOuAntecipacao500
    }
}

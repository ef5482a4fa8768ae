namespace PontoDeVenda.Dominio.Produtos.Enums
{
    /// <summary>
    /// CSOSN codes; the number at the end of each name equals its value.
    /// </summary>
    public enum CsosnICMS
    {
        TributadaSimplesNacionalSemPermissaoCredito102 = 102,
        IsencaoICMSSimplesNacionalFaixaReceitaBruta103 = 103,
        Imune300 = 300,
        NaoTributadaSimplesNacional400 = 400,
        CobradoAnteriormentePorSTOuAntecipacao500 = 500
    }
}

/*
 * ICMS CST codes where each value is the code number, with 00 stored as 0.
 */
namespace PontoDeVenda.Dominio.Produtos.Enums
{
    public enum CstICMS
    {
        TributadaIntegralmente00 = 0,
        ComReducaoBaseCalculo20 = 20,
        Isenta40 = 40,
        NaoTributada41 = 41,
        /// <summary>
        /// Suspensao and Diferimento have no number suffix but still carry codes 50 and 51, which
        /// their Cst50 and Cst51 aliases share.
        /// </summary>
        Suspensao = 50,
        Diferimento = 51,
        CobradoAnteriormentePorST60 = 60,

        // Names the note converter uses for the same codes.
        Cst00 = TributadaIntegralmente00,
        Cst20 = ComReducaoBaseCalculo20,
        Cst40 = Isenta40,
        Cst41 = NaoTributada41,
        Cst50 = Suspensao,
        Cst51 = Diferimento,
        Cst60 = CobradoAnteriormentePorST60
    }
}

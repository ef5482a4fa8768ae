/*
 * Fiscal operation codes (CFOP) for sales. Each member's value is the code itself, so casting to
 * int yields the code. All values are in the 5xxx range.
 */
namespace PontoDeVenda.Dominio.TransacoesVarejo
{
    public enum CFOP
    {
        VendaProducaoEstabelecimento = 5101,
        VendaMercadoriaAdquiridaTerceiros = 5102,
        VendaProducaoForaEstabelecimento = 5103,
        VendaMercadoriaAdquiridaTerceirosForaEstabelecimento = 5104,
        VendaMercadoriaAdquiridaTerceirosEmConsignacao = 5115,
        /// <summary>
        /// By the names, the 54xx members are sales with tax substitution and 5653, 5656 and 5667
        /// are fuel or lubricant sales.
        /// </summary>
        VendaProducaoEstabelecimentoComSTSubstituto = 5401,
        VendaMercadoriaAdquiridaTerceirosComSTSubstituto = 5403,
        VendaMercadoriaAdquiridaTerceirosComSTSubstituido = 5405,
        VendaCombustivelOuLubrificanteProducaoEstabelecimentoConsumidor = 5653,
        VendaCombustivelOuLubrificanteAdquiridaTerceirosConsumidor = 5656,
        VendaCombustivelOuLubrificanteConsumidorOuEstabelecimentoOutroEstado = 5667
    }
}

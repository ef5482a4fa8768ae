/*
 * Maps retail transactions: the name (60), the abbreviation (10) and the CFOP are required, while
 * CST and CSOSN may be empty.
 */
using PontoDeVenda.Dominio.Produtos.Enums;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.TransacoesVarejo
{
    public class TransacaoVarejoMap : MapeamentoBase<TransacaoVarejo>
    {
        public TransacaoVarejoMap()
            : base("TRANSACAO_VAREJO")
        {
            Map(t => t.Nome, "NOME").Not.Nullable().Length(60);
            Map(t => t.Abreviatura, "ABREVIATURA").Not.Nullable().Length(10);
            // The enums are stored by their numeric code (CFOP 5102, CST 0..60, CSOSN 102..500).
            Map(t => t.CFOP, "CFOP").CustomType<CFOP>().Not.Nullable();
            // Either tax code may be absent, and the mapping does not require one of the two to be
            // set.
            Map(t => t.Cst, "CST").CustomType<CstICMS>().Nullable();
            Map(t => t.Csosn, "CSOSN").CustomType<CsosnICMS>().Nullable();
            Map(t => t.Integrada, "INTEGRADA").Not.Nullable();
        }
    }
}

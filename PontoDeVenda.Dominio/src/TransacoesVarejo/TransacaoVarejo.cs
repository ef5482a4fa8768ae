using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Produtos.Enums;

namespace PontoDeVenda.Dominio.TransacoesVarejo
{
    /// <summary>
    /// A retail transaction: the CFOP of the sale plus its CST (regular regime) or CSOSN (Simples
    /// Nacional). Integrada starts false, so a new transaction counts as not yet sent.
    /// </summary>
    public class TransacaoVarejo : Entidade, IEntidadeIntegracao
    {
        public virtual string Nome { get; set; }

        public virtual string Abreviatura { get; set; }

        public virtual CFOP CFOP { get; set; }

        public virtual CstICMS? Cst { get; set; }

        public virtual CsosnICMS? Csosn { get; set; }

        public virtual bool Integrada { get; set; }

        /// <summary>
        /// Goods under tax substitution (the 54xx CFOPs, CST 60 or CSOSN 500) must carry a CEST.
        /// </summary>
        public virtual bool ExigeCEST =>
            CFOP == CFOP.VendaProducaoEstabelecimentoComSTSubstituto
            || CFOP == CFOP.VendaMercadoriaAdquiridaTerceirosComSTSubstituto
            || CFOP == CFOP.VendaMercadoriaAdquiridaTerceirosComSTSubstituido
            || Cst == CstICMS.CobradoAnteriormentePorST60
            || Csosn == CsosnICMS.CobradoAnteriormentePorSTOuAntecipacao500;

        /// <summary>
        /// Fuel sales (the 565x/5667 CFOPs) must carry the ANP product code.
        /// </summary>
        public virtual bool ExigeCodigoANP =>
            CFOP == CFOP.VendaCombustivelOuLubrificanteProducaoEstabelecimentoConsumidor
            || CFOP == CFOP.VendaCombustivelOuLubrificanteAdquiridaTerceirosConsumidor
            || CFOP == CFOP.VendaCombustivelOuLubrificanteConsumidorOuEstabelecimentoOutroEstado;
    }
}

/*
 * Maps products. Description, unit price, origin, integration flag, unit of measure and
 * transaction are required, and everything else is optional. Text columns are sized to the codes
 * they hold.
 */
using PontoDeVenda.Dominio.Produtos.Enums;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Produtos
{
    public class ProdutoMap : MapeamentoBase<Produto>
    {
        public ProdutoMap()
            : base("PRODUTO")
        {
            Map(p => p.Codigo, "CODIGO").Length(60);
            Map(p => p.EAN, "EAN").Length(14);
            Map(p => p.Referencia, "REFERENCIA").Length(60);
            // The column length comes from Produto.TamanhoMaximoDescricao, so the column follows
            // that constant.
            Map(p => p.Descricao, "DESCRICAO").Not.Nullable().Length(Produto.TamanhoMaximoDescricao);
            Map(p => p.NCM, "NCM").Length(8);
            Map(p => p.CodigoANP, "CODIGO_ANP");
            Map(p => p.CEST, "CEST").Length(7);
            Map(p => p.Integrada, "INTEGRADA").Not.Nullable();
            // Precision 19 with scale 4 allows up to 15 digits before the point and 4 after, such
            // as 123.4567.
            Map(p => p.ValorUnitario, "VALOR_UNITARIO").Precision(19).Scale(4).Not.Nullable();
            // Precision 7 with scale 4 fits percentages up to 999.9999; every percentage column
            // below uses the same size.
            Map(p => p.PercentualAliquotaPersonalizada, "PERCENTUAL_ALIQUOTA_PERSONALIZADA").Precision(7).Scale(4);
            Map(p => p.PercentualAliquotaFCP, "PERCENTUAL_ALIQUOTA_FCP").Precision(7).Scale(4);
            Map(p => p.PercentualReducaoBaseCalculo, "PERCENTUAL_REDUCAO_BASE_CALCULO").Precision(7).Scale(4);
            Map(p => p.OrigemMercadoria, "ORIGEM_MERCADORIA").CustomType<OrigemMercadoria>().Not.Nullable();
            Map(p => p.EANTributacao, "EAN_TRIBUTACAO").Length(14);
            // Precision 15 with scale 4 leaves 11 integer digits.
            Map(p => p.FatorConversaoUnidadeTributacao, "FATOR_CONVERSAO_UNIDADE_TRIBUTACAO").Precision(15).Scale(4);
            Map(p => p.DescricaoANP, "DESCRICAO_ANP").Length(95);
            Map(p => p.PercentualGLP, "PERCENTUAL_GLP").Precision(7).Scale(4);
            Map(p => p.PercentualGNN, "PERCENTUAL_GNN").Precision(7).Scale(4);
            Map(p => p.PercentualGNI, "PERCENTUAL_GNI").Precision(7).Scale(4);
            Map(p => p.CodigoBeneficioFiscal, "CODIGO_BENEFICIO_FISCAL").Length(10);

            // Unit and transaction are required links, while the tax unit below may be absent;
            // each foreign key carries an explicit constraint name.
            References(p => p.UnidadeMedida).Column("UNIDADE_MEDIDA_ID").ForeignKey("PRODUTO_UNIDADE_MEDIDA_FK").Not.Nullable();
            References(p => p.TransacaoVarejo).Column("TRANSACAO_VAREJO_ID").ForeignKey("PRODUTO_TRANSACAO_VAREJO_FK").Not.Nullable();
            References(p => p.UnidadeMedidaTributacao).Column("UNIDADE_MEDIDA_TRIBUTACAO_ID").ForeignKey("PRODUTO_UNIDADE_TRIBUTACAO_FK").Nullable();
        }
    }
}

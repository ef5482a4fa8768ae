/*
 * Maps the sale item to the ITEM table. The product copy, its retail transaction, the product
 * ICMS, the seller copy and the item's ICMS are all flattened into columns of the item's own row.
 * An item therefore keeps what was sold even when the product or seller changes later. Only the
 * sale is a true reference. Column lengths and precisions bound the values that can be stored.
 */
namespace PontoDeVenda.Dominio.Vendas.Entidades.Mapeamentos
{
    using PontoDeVenda.Dominio.Produtos.Enums;
    using PontoDeVenda.Dominio.TransacoesVarejo;
    using Varejo.BancoDados;

    public class ItemMap : MapeamentoBase<Item>
    {
        /// <summary>
        /// This repeats the name passed to the base constructor, so the two must change together.
        /// </summary>
        public const string NomeTabela = "ITEM";

        public ItemMap() : base("ITEM")
        {
            // Four decimal places allow fractional quantities such as 1.2345.
            Map(i => i.Quantidade, "QUANTIDADE").Precision(15).Scale(4).Not.Nullable();
            Map(i => i.ValorDesconto, "VALOR_DESCONTO").Precision(15).Scale(2);

            // The sale is loaded only when Item.Venda is touched. The column is required, so an
            // item cannot be stored without its sale.
            References(i => i.Venda)
                .LazyLoad()
                .Column("VENDA_ID")
                .ForeignKey("VENDA_ITEM_FK")
                .Not.Nullable();

            // The product as sold; its code is always set, so the copy never loads as null.
            Component(i => i.Produto, p =>
            {
                // This is a plain column and not a foreign key, so removing the product leaves the
                // item's copy in place. ReconsolidarItem relies on this when it finds no product.
                p.Map(x => x.Id, "PRODUTO_ID");
                p.Map(x => x.Codigo, "PRODUTO_CODIGO").Length(60);
                p.Map(x => x.Descricao, "PRODUTO_DESCRICAO").Length(120);
                p.Map(x => x.Referencia, "PRODUTO_REFERENCIA").Length(60);
                p.Map(x => x.EAN, "PRODUTO_EAN").Length(14);
                p.Map(x => x.EANTributacao, "PRODUTO_EAN_TRIBUTACAO").Length(14);
                p.Map(x => x.NCM, "PRODUTO_NCM").Length(8);
                p.Map(x => x.CEST, "PRODUTO_CEST").Length(7);
                p.Map(x => x.CodigoBeneficioFiscal, "PRODUTO_CODIGO_BENEFICIO_FISCAL").Length(10);
                p.Map(x => x.CodigoANP, "PRODUTO_CODIGO_ANP");
                p.Map(x => x.DescricaoANP, "PRODUTO_DESCRICAO_ANP").Length(95);
                p.Map(x => x.PercentualGLP, "PRODUTO_PERCENTUAL_GLP").Precision(7).Scale(4);
                p.Map(x => x.PercentualGNN, "PRODUTO_PERCENTUAL_GNN").Precision(7).Scale(4);
                p.Map(x => x.PercentualGNI, "PRODUTO_PERCENTUAL_GNI").Precision(7).Scale(4);
                p.Map(x => x.UnidadeComercial, "PRODUTO_UNIDADE_COMERCIAL").Length(6);
                p.Map(x => x.UnidadeTributacao, "PRODUTO_UNIDADE_TRIBUTACAO").Length(6);
                p.Map(x => x.FatorConversaoUnidadeTributacao, "PRODUTO_FATOR_CONVERSAO").Precision(15).Scale(4);
                p.Map(x => x.OrigemMercadoria, "PRODUTO_ORIGEM_MERCADORIA").CustomType<OrigemMercadoria>();
                // Unit price keeps four decimals, while money totals elsewhere keep two.
                p.Map(x => x.ValorUnitario, "PRODUTO_VALOR_UNITARIO").Precision(19).Scale(4);
                p.Component(x => x.TransacaoVarejo, t =>
                {
                    t.Map(x => x.CFOP, "PRODUTO_CFOP").CustomType<CFOP>();
                    t.Map(x => x.Cst, "PRODUTO_CST").CustomType<CstICMS>();
                    t.Map(x => x.Csosn, "PRODUTO_CSOSN").CustomType<CsosnICMS>();
                });
                // CalcularICMS sets this block to null for CSTs other than 00/20, which leaves all
                // four columns empty.
                p.Component(x => x.ICMS, c =>
                {
                    c.Map(x => x.ValorBaseCalculo, "PRODUTO_ICMS_VALOR_BC").Precision(15).Scale(2);
                    c.Map(x => x.Aliquota, "PRODUTO_ICMS_ALIQUOTA").Precision(7).Scale(4);
                    c.Map(x => x.AliquotaFCP, "PRODUTO_ICMS_ALIQUOTA_FCP").Precision(7).Scale(4);
                    c.Map(x => x.PercentualReducaoBaseCalculo, "PRODUTO_ICMS_PERCENTUAL_REDUCAO_BC").Precision(7).Scale(4);
                });
            });

            // An item with no seller leaves these three columns empty.
            Component(i => i.Vendedor, v =>
            {
                v.Map(x => x.Id, "VENDEDOR_ID");
                v.Map(x => x.Nome, "VENDEDOR_NOME").Length(60);
                v.Map(x => x.Cpf, "VENDEDOR_CPF");
            });

            // The item's ICMS is null outside CST 00/20, so these columns stay empty for such
            // items.
            Component(i => i.ICMS, c =>
            {
                c.Map(x => x.ModalidadeBaseCalculo, "ICMS_MODALIDADE_BC");
                c.Map(x => x.ValorBaseCalculo, "ICMS_VALOR_BC").Precision(15).Scale(2);
                c.Map(x => x.Aliquota, "ICMS_ALIQUOTA").Precision(7).Scale(4);
                c.Map(x => x.Valor, "ICMS_VALOR").Precision(15).Scale(2);
                c.Map(x => x.AliquotaFCP, "ICMS_ALIQUOTA_FCP").Precision(7).Scale(4);
                c.Map(x => x.ValorFCP, "ICMS_VALOR_FCP").Precision(15).Scale(2);
            });
        }
    }
}

/*
 * Maps the Pagamento entity to the PAGAMENTO table, with every payment tied to exactly one Venda
 * through a required VENDA_ID foreign key.
 */
namespace PontoDeVenda.Dominio.Vendas.Entidades.Mapeamentos
{
    using System.Diagnostics.CodeAnalysis;
    using PontoDeVenda.Dominio.Pagamentos.Enums;
    using Varejo.BancoDados;

    public class PagamentoMap : MapeamentoBase<Pagamento>
    {
        public const string NomeTabela = "PAGAMENTO";

        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed.")]
        public PagamentoMap() : base("PAGAMENTO")
        {
            // Mapped through the TipoPagamento custom type into a two-character column, so each
            // stored code must fit two characters.
            Map(p => p.TipoPagamento, "TIPO_PAGAMENTO")
                .CustomType<TipoPagamento>()
                .Length(2)
                .Not.Nullable();

            // Precision 15 with scale 2 allows 13 integer digits and two decimals, for example
            // 1234567890123.45.
            Map(p => p.Valor, "VALOR")
                .Precision(15)
                .Scale(2)
                .Not.Nullable();

            Map(p => p.Descricao, "DESCRICAO")
                .Length(60)
                .Nullable();

            // IDX_PAGAMENTO_VENDA_VALOR is declared on the VENDA_ID column.
            References(x => x.Venda)
                .LazyLoad()
                .Column("VENDA_ID")
                .ForeignKey("VENDA_PAGAMENTO_FK")
                .Not.Nullable()
                .Index("IDX_PAGAMENTO_VENDA_VALOR");
        }
    }
}

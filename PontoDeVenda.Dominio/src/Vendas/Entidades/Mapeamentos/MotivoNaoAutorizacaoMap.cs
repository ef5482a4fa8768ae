/*
 * Maps the MotivoNaoAutorizacao entity to the MOTIVO_NAO_AUTORIZACAO table: a required reason text
 * of up to 500 characters, a required occurrence timestamp, and a required link to the owning
 * Venda.
 */
namespace PontoDeVenda.Dominio.Vendas.Entidades.Mapeamentos
{
    using System.Diagnostics.CodeAnalysis;
    using Varejo.BancoDados;

    public class MotivoNaoAutorizacaoMap : MapeamentoBase<MotivoNaoAutorizacao>
    {
        public const string NomeTabela = "MOTIVO_NAO_AUTORIZACAO";

        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed.")]
        public MotivoNaoAutorizacaoMap() : base("MOTIVO_NAO_AUTORIZACAO")
        {
            Map(m => m.Motivo, "MOTIVO").Length(500).Not.Nullable();
            Map(m => m.DataHoraOcorrencia, "DATA_HORA_OCORRENCIA").Not.Nullable();

            // The Venda is loaded lazily, so reading a reason does not fetch the sale until it is
            // accessed.
            References(m => m.Venda)
                .LazyLoad()
                .Column("VENDA_ID")
                .ForeignKey("VENDA_MOTIVO_NAO_AUTORIZ_FK")
                .Not.Nullable();
        }
    }
}

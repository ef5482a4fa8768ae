/*
 * Persists each voiding request with its required reason, series and number range, while the
 * failure reason, the XML file id and the sale stay optional.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Inutilizacoes.Entidades
{
    public class InutilizacaoMap : MapeamentoBase<Inutilizacao>
    {
        public InutilizacaoMap()
            : base("INUTILIZACAO")
        {
            Map(i => i.DataCriacao, "DATA_CRIACAO").Not.Nullable();
            Map(i => i.Homologada, "HOMOLOGADA").Not.Nullable();
            Map(i => i.Motivo, "MOTIVO").Not.Nullable().Length(255);
            Map(i => i.MotivoFalhaHomologacao, "MOTIVO_FALHA_HOMOLOGACAO").Length(500);
            Map(i => i.Serie, "SERIE").Not.Nullable();
            Map(i => i.NumeracaoInicio, "NUMERACAO_INICIO").Not.Nullable();
            Map(i => i.NumeracaoFim, "NUMERACAO_FIM").Not.Nullable();
            Map(i => i.IdArquivoXml, "ARQUIVO_XML_ID");
            // Nullable because a request made by hand carries no sale; only voids of an unused
            // sale number link one.
            References(i => i.Venda).Column("VENDA_ID").ForeignKey("VENDA_INUTILIZACAO_FK").Nullable();
        }
    }
}

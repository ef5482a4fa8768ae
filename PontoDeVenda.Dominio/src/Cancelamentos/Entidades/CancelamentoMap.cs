/*
 * Maps Cancelamento to the CANCELAMENTO table, tied to a required sale.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Cancelamentos.Entidades
{
    public class CancelamentoMap : MapeamentoBase<Cancelamento>
    {
        public CancelamentoMap()
            : base("CANCELAMENTO")
        {
            Map(c => c.Motivo, "MOTIVO").Not.Nullable().Length(255);
            // Protocolo and ARQUIVO_XML_ID may be null, and the XML file is kept as a plain id
            // with no foreign key.
            Map(c => c.Protocolo, "PROTOCOLO").Length(20);
            Map(c => c.DataHora, "DATA_HORA").Not.Nullable();
            Map(c => c.IdArquivoXml, "ARQUIVO_XML_ID");
            References(c => c.Venda).Column("VENDA_ID").ForeignKey("VENDA_CANCELAMENTO_FK").Not.Nullable();
        }
    }
}

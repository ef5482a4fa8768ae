/*
 * Maps queue entries to AGENDAMENTO_EMAIL_NFCE with every column required. Each entry references
 * its sale through VENDA_ID, which is why the production switch deletes these rows before the
 * sales.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email.Entidades
{
    public class AgendamentoEmailNFCeMap : MapeamentoBase<AgendamentoEmailNFCe>
    {
        public AgendamentoEmailNFCeMap()
            : base("AGENDAMENTO_EMAIL_NFCE")
        {
            Map(a => a.Destinatario, "DESTINATARIO").Not.Nullable().Length(255);
            Map(a => a.DataHoraAgendamento, "DATA_HORA_AGENDAMENTO").Not.Nullable();
            Map(a => a.Status, "STATUS").CustomType<StatusEnvioEmail>().Not.Nullable();
            References(a => a.Venda).Column("VENDA_ID").ForeignKey("VENDA_AGENDAMENTO_EMAIL_FK").Not.Nullable();
        }
    }
}

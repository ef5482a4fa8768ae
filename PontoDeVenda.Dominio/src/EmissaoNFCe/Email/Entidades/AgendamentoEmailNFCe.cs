/*
 * A queue entry for e-mailing a sale's note. It is created as Pendente with the machine's local
 * time, and only MarcarComoEnviado or MarcarFalhaNoEnvio change its status afterwards. The
 * protected setters keep other code from assigning the fields directly.
 */
using System;
using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email.Entidades
{
    /// <summary>
    /// An e-mail with a sale's authorized note waiting in the queue.
    /// </summary>
    public class AgendamentoEmailNFCe : Entidade
    {
        protected AgendamentoEmailNFCe()
        {
        }

        public AgendamentoEmailNFCe(Venda venda, string destinatario)
        {
            Venda = venda;
            Destinatario = destinatario;
            // This is the machine's local time, not the Brasília time that the cancellation takes
            // from IProvedorDataHora.
            DataHoraAgendamento = DateTime.Now;
            Status = StatusEnvioEmail.Pendente;
        }

        public virtual Venda Venda { get; protected set; }

        public virtual string Destinatario { get; protected set; }

        public virtual DateTime DataHoraAgendamento { get; protected set; }

        public virtual StatusEnvioEmail Status { get; protected set; }

        /// <summary>
        /// Neither status change checks the current status, so an entry can move between outcomes.
        /// </summary>
        public virtual void MarcarComoEnviado()
        {
            Status = StatusEnvioEmail.EnviadoComSucesso;
        }

        public virtual void MarcarFalhaNoEnvio()
        {
            Status = StatusEnvioEmail.FalhaNoEnvio;
        }
    }
}

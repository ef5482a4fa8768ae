/*
 * Works through the scheduled NFC-e e-mails. It takes the pending items from the queue, builds the
 * authorized-note e-mail for each one, sends it and writes the item back with its new state. A
 * failed send only changes that item's state, and the loop goes on to the next one.
 */
using System.Collections.Generic;
using System.Linq;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    /// <summary>
    /// Sends each pending e-mail once, marking it sent or failed.
    /// </summary>
    internal class ExecutorFilaEmailsAgendados : IExecutorFilaEmailsAgendados
    {
        private readonly IFilaEmailAgendadoNFCe filaEmailAgendadoNFCe;
        private readonly IGeradorEmailNFCe geradorEmailNFCe;
        private readonly IServicoEnvioEmail servicoEnvioEmail;

        public ExecutorFilaEmailsAgendados(IFilaEmailAgendadoNFCe filaEmailAgendadoNFCe, IGeradorEmailNFCe geradorEmailNFCe,
            IServicoEnvioEmail servicoEnvioEmail)
        {
            this.filaEmailAgendadoNFCe = filaEmailAgendadoNFCe;
            this.geradorEmailNFCe = geradorEmailNFCe;
            this.servicoEnvioEmail = servicoEnvioEmail;
        }

        public void Executar()
        {
            // ToList fixes the batch before the first Adicionar, so the loop never enumerates the
            // source while items are written back to the same queue.
            foreach (var agendamento in filaEmailAgendadoNFCe.Desenfileirar().ToList())
            {
                // Each scheduled item has exactly one recipient, so the list handed to the
                // generator always has one address.
                var email = geradorEmailNFCe.EmailNotaAutorizadaPara(agendamento.Venda, new List<string> { agendamento.Destinatario });
                if (servicoEnvioEmail.Enviar(email))
                    agendamento.MarcarComoEnviado();
                else
                    agendamento.MarcarFalhaNoEnvio();

                // The item is written back whether the send worked or failed; this write is what
                // stores the state set by the two Marcar calls.
                filaEmailAgendadoNFCe.Adicionar(agendamento);
            }
        }
    }
}

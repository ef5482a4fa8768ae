/*
 * Queue of scheduled note emails: Adicionar enqueues one entry, and Desenfileirar returns a
 * sequence of dequeued entries.
 */
using System.Collections.Generic;
using PontoDeVenda.Dominio.EmissaoNFCe.Email.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    public interface IFilaEmailAgendadoNFCe
    {
        IEnumerable<AgendamentoEmailNFCe> Desenfileirar();
        void Adicionar(AgendamentoEmailNFCe agendamento);
    }
}

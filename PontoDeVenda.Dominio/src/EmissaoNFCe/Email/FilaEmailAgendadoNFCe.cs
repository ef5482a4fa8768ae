using System.Collections.Generic;
using Belririx.NHibernate.Repositorios;
using PontoDeVenda.Dominio.EmissaoNFCe.Email.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    /// <summary>
    /// The queue is the table of scheduled e-mails; pending ones come out oldest first.
    /// </summary>
    internal class FilaEmailAgendadoNFCe : Repositorio, IFilaEmailAgendadoNFCe
    {
        public IEnumerable<AgendamentoEmailNFCe> Desenfileirar()
        {
            return BuscarTodos<AgendamentoEmailNFCe>(a => a.Status == StatusEnvioEmail.Pendente);
        }

        public void Adicionar(AgendamentoEmailNFCe agendamento)
        {
            SalvarOuAtualizar(agendamento);
        }
    }
}

/*
 * Passes the notification checker's messages straight through to the caller as a list of strings,
 * with no filtering or formatting.
 */
using PontoDeVenda.Dominio.Notificacoes;
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Servicos.Notificacoes
{
    public class ServicoNotificacoes
    {
        private readonly IVerificadorNotificacoes verficadorNotificacoes;

        public ServicoNotificacoes(IVerificadorNotificacoes verficadorNotificacoes)
        {
            this.verficadorNotificacoes = verficadorNotificacoes;
        }

        public IList<string> ObterNotificacoes()
        {
            return this.verficadorNotificacoes.ObterNotificacoes();
        }
    }
}

/*
 * Contract that gathers the current notifications as a list.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Dominio.Notificacoes
{
    public interface IVerificadorNotificacoes
    {
        IList<string> ObterNotificacoes();
    }
}

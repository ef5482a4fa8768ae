/*
 * Base for dashboard notifications: the message is set by the subclass constructor and can only be
 * changed inside this class.
 */
namespace PontoDeVenda.Executor.Servicos.Dashboard.Notificacoes
{
    public abstract class NotificacaoDashboard
    {
        public string Mensagem { get; private set; }

        protected NotificacaoDashboard(string mensagem)
        {
            Mensagem = mensagem;
        }
    }
}

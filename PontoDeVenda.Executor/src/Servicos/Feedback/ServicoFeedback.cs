using System.Reflection;
using log4net;

namespace PontoDeVenda.Executor.Servicos.Feedback
{
    /// <summary>
    /// Plain stand-in for the feedback service: the message is only written to the log, nothing is
    /// sent to a remote address.
    /// </summary>
    public class ServicoFeedback
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Enviar(string mensagem)
        {
            logger.InfoFormat("Feedback recebido: {0}", mensagem);
        }
    }
}

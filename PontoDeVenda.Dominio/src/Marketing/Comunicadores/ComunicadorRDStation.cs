using System.Reflection;
using log4net;
using Newtonsoft.Json;

namespace PontoDeVenda.Dominio.Marketing.Comunicadores
{
    /// <summary>
    /// Stand-in for the marketing service (RD Station), an outside service: the event is only
    /// logged, nothing is sent.
    /// </summary>
    public class ComunicadorRDStation : IComunicadorRDStation
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Enviar(object dados)
        {
            logger.InfoFormat("Evento de marketing não enviado (serviço externo): {0}", JsonConvert.SerializeObject(dados));
        }
    }
}

using System.Reflection;
using log4net;
using Newtonsoft.Json;

namespace PontoDeVenda.Dominio.Marketing.Comunicadores
{
    /// <summary>
    /// Used in development: logs the event instead of sending it.
    /// </summary>
    public class ComunicadorRDStationDebugger : IComunicadorRDStation
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Enviar(object dados)
        {
            logger.DebugFormat("Evento de marketing (desenvolvimento): {0}", JsonConvert.SerializeObject(dados));
        }
    }
}

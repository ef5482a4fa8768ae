/*
 * Forwards each payload to the wrapped communicator once per instance. Payloads whose JSON text is
 * equal are treated as the same.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PontoDeVenda.Dominio.Marketing.Comunicadores
{
    /// <summary>
    /// Passes each distinct event on once per run of the program.
    /// </summary>
    public class ComunicadorRDStationEnvioUnico : IComunicadorRDStation
    {
        private readonly IComunicadorRDStation comunicadorRDStation;
        private readonly HashSet<string> enviados = new HashSet<string>();

        public ComunicadorRDStationEnvioUnico(IComunicadorRDStation comunicadorRDStation)
        {
            this.comunicadorRDStation = comunicadorRDStation;
        }

        public void Enviar(object dados)
        {
            // Check-and-add is atomic under the lock, and the send runs outside it. The payload is
            // marked before sending, so one whose send throws is not sent again by this instance.
            lock (enviados)
            {
                if (!enviados.Add(JsonConvert.SerializeObject(dados)))
                    return;
            }

            comunicadorRDStation.Enviar(dados);
        }
    }
}

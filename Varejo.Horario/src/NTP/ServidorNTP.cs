/*
 * Holds an NTP host name and a number exposed as TempoResposta, and turns the host into an
 * endpoint on UDP port 123.
 */
using System.Net;

namespace Varejo.Horario.NTP
{
    internal class ServidorNTP
    {
        private readonly string urlServidor;

        public int TempoResposta { get; protected set; }

        public ServidorNTP(string urlServidor, int tempoRespostaEmSegundos)
        {
            this.urlServidor = urlServidor;
            TempoResposta = tempoRespostaEmSegundos;
        }

        public IPEndPoint ObterIPServidorNTP()
        {
            return new IPEndPoint(ObterHostServidorNTP(), 123);
        }

        private IPAddress ObterHostServidorNTP()
        {
            // A DNS lookup runs on every call, and only the first returned address is used; failed
            // resolution throws.
            return Dns.GetHostEntry(urlServidor).AddressList[0];
        }
    }
}

/*
 * Turns a "host:port" string into an IPEndPoint by parsing it as a UDP URI, and throws
 * FormatException when no port is written.
 */
using System;
using System.Net;

namespace PrintService.Impressao
{
    public sealed class IPEndPointParser
    {
        /// <summary>
        /// Always throws; its IPEndPoint return type only lets Parse return its result.
        /// </summary>
        private static readonly InvalidIpEndPointDelegate invalidIpEndPointDelegate = endereco =>
        {
            throw new FormatException(
                $"Endereço {endereco} não possui a porta informada. Verifique a configuração!");
        };

        private delegate IPEndPoint InvalidIpEndPointDelegate(string endereco);

        public static IPEndPoint Parse(string endereco)
        {
            var uri = new Uri($"UDP://{endereco}");
            // Uri reports -1 when no port is written, because the UDP scheme has no default port.
            if (uri.Port < 0)
                return invalidIpEndPointDelegate(endereco);

            return new IPEndPoint(IPAddress.Parse(uri.Host), uri.Port);
        }
    }
}

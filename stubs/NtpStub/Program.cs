// Stand-in for a public SNTP server (the time source Varejo.Horario queries), for runs and tests on
// 127.0.0.1 only. It answers each 48-byte client request with a server packet (mode 4) whose
// reference, receive and transmit timestamps are the machine's UTC time plus an offset in seconds;
// the client reads the transmit timestamp at byte 40 (big-endian seconds since 1900, then fraction).
// Usage: mono NtpStub.exe <udp-port> [offset-seconds, e.g. 90 or -3.5]
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace NtpStub
{
    internal static class Program
    {
        private static readonly DateTime EpocaNtp = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Uso: NtpStub.exe <porta-udp> [deslocamento-em-segundos]");
                return 2;
            }

            var porta = int.Parse(args[0]);
            var deslocamento = args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 0;

            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, porta)))
            {
                Console.WriteLine("NtpStub ouvindo em udp://127.0.0.1:{0}, deslocamento {1} s", porta, deslocamento);
                while (true)
                {
                    var remetente = new IPEndPoint(IPAddress.Any, 0);
                    var pedido = udp.Receive(ref remetente);
                    if (pedido.Length < 48)
                        continue;

                    var agora = DateTime.UtcNow.AddSeconds(deslocamento);
                    var resposta = new byte[48];
                    // Leap indicator 0, the client's version, mode 4 (server).
                    resposta[0] = (byte)((pedido[0] & 0x38) | 4);
                    resposta[1] = 1;            // stratum 1
                    resposta[2] = pedido[2];    // poll
                    resposta[3] = 0xEC;         // precision 2^-20 s
                    resposta[12] = (byte)'L'; resposta[13] = (byte)'O'; resposta[14] = (byte)'C'; resposta[15] = (byte)'L';
                    EscreverTempo(resposta, 16, agora);             // reference
                    Array.Copy(pedido, 40, resposta, 24, 8);        // originate = client's transmit
                    EscreverTempo(resposta, 32, agora);             // receive
                    EscreverTempo(resposta, 40, agora);             // transmit
                    udp.Send(resposta, resposta.Length, remetente);
                }
            }
        }

        private static void EscreverTempo(byte[] pacote, int posicao, DateTime instante)
        {
            var decorrido = instante - EpocaNtp;
            var segundos = (ulong)decorrido.TotalSeconds;
            var fracao = (ulong)((decorrido.Ticks % TimeSpan.TicksPerSecond) * 0x100000000L / TimeSpan.TicksPerSecond);
            for (var i = 0; i < 4; i++)
            {
                pacote[posicao + i] = (byte)(segundos >> (24 - 8 * i));
                pacote[posicao + 4 + i] = (byte)(fracao >> (24 - 8 * i));
            }
        }
    }
}

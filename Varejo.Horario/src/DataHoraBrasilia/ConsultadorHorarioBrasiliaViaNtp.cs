/*
 * Fetches the current time from an NTP server over UDP and turns it into local time or into a
 * millisecond offset from the machine clock. ObterDataEHoraDeBrasilia resolves the host and sends
 * a 48-byte request, retrying up to 20 times. It reads the 64-bit timestamp at byte 40 of the
 * reply, swaps it from network byte order and adds it to the 1900 UTC epoch. The offset method
 * calls it and subtracts DateTime.Now.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Varejo.Core.Excecoes;
using Varejo.Horario.NTP;

namespace Varejo.Horario.DataHoraBrasilia
{
    /// <summary>
    /// Queries the NTP server for the current time and converts the reply to local time or a
    /// millisecond offset from the machine clock.
    /// </summary>
    internal class ConsultadorHorarioBrasiliaViaNtp : IConsultadorHorarioBrasilia
    {
        // The host (a.ntp.br in the field) comes only from the ServidorNtp setting; without it the
        // query fails and the caller keeps the machine clock.
        private static readonly string EnderecoNtpBrasil = System.Configuration.ConfigurationManager.AppSettings["ServidorNtp"];
        public DateTime ObterDataEHoraDeBrasilia()
        {
            // The 40 is read back as TempoResposta, which is the byte offset of the timestamp in
            // the reply.
            var servidorNtp = new ServidorNTP(EnderecoNtpBrasil, 40);

            byte[] dadosNtp = RecuperarDataEHoraNTP(servidorNtp);

            long tempoBrasiliaEmMilisegundos = ObterTempoDoServidorNTP(servidorNtp, dadosNtp);

            DateTime dataEHoraBrasilia = CriarDataHoraBrasilia(tempoBrasiliaEmMilisegundos);

            return dataEHoraBrasilia;
        }

        public double ObterOffsetMilisegundosEmRelacaoHoraBrasilia()
        {
            DateTime horarioBrasilia = ObterDataEHoraDeBrasilia();

            // Positive when the machine clock is behind: NTP 10:00:02 against machine 10:00:00
            // gives 2000.
            var offset = horarioBrasilia - DateTime.Now;

            return offset.TotalMilliseconds;
        }

        private long ObterTempoDoServidorNTP(ServidorNTP servidorNtp, byte[] dadosNtp)
        {
            ulong tempoIntegral = BitConverter.ToUInt32(dadosNtp, servidorNtp.TempoResposta);
            ulong fracionario = BitConverter.ToUInt32(dadosNtp, servidorNtp.TempoResposta + 4);

            tempoIntegral = ConverterTempo(tempoIntegral);
            fracionario = ConverterTempo(fracionario);

            // The fraction counts 1/2^32 seconds, so 0x80000000 adds 500 ms; 3900000000 seconds
            // with that fraction gives 3900000000500.
            ulong tempoEmMilisegundos = tempoIntegral * 1000 + (fracionario * 1000) / 0x100000000L;

            return (long)tempoEmMilisegundos;
        }

        private byte[] RecuperarDataEHoraNTP(ServidorNTP servidorNtp)
        {
            var dadosNtp = new byte[48];
            // Starts at 1 and throws on reaching 21, so there are 20 failed attempts of up to 3 s
            // each; any exception triggers a retry.
            byte tentativa = 1;

            IPEndPoint ipServidorNtp = servidorNtp.ObterIPServidorNTP();
            while (true)
            {
                try
                {
                    ObterDadosServidor(dadosNtp, ipServidorNtp);
                    break;
                }
                catch
                {
                    tentativa++;

                    if (tentativa == 21)
                        throw new ErroVarejoException(ErrosVarejo.Sincronizacao.ErroAoRecuperarDataEHoraBrasilia());
                }
            }

            return dadosNtp;
        }

        private DateTime CriarDataHoraBrasilia(long tempoBrasiliaEmMilisegundos)
        {
            var ntp = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            // ToLocalTime converts the UTC result using the machine's time-zone settings.
            return ntp.AddMilliseconds(tempoBrasiliaEmMilisegundos).ToLocalTime();
        }

        /// <summary>
        /// Reverses the four bytes, e.g. 0x11223344 becomes 0x44332211, because NTP sends
        /// big-endian values and BitConverter reads in machine order, which is little-endian on
        /// typical hardware.
        /// </summary>
        private uint ConverterTempo(ulong tempo)
        {
            return (uint)
                    (((tempo & 0x000000FF) << 24) +
                    ((tempo & 0x0000FF00) << 8) +
                    ((tempo & 0x00FF0000) >> 8) +
                    ((tempo & 0xFF000000) >> 24));
        }

        private static void ObterDadosServidor(byte[] dadosNtp, IPEndPoint ipServidorNtp)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // The same buffer carries the request and then receives the reply; its first byte is
            // set to the client request header.
            dadosNtp[0] = 0x1B;

            try
            {
                socket.Connect(ipServidorNtp);
                // Without this, Receive would wait indefinitely; with it, a silent server raises a
                // SocketException that the retry loop catches.
                socket.ReceiveTimeout = 3000;

                socket.Send(dadosNtp);
                socket.Receive(dadosNtp);
            }
            finally
            {
                socket.Close();
            }
        }
    }
}

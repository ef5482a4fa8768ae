/*
 * Fake SMTP server for tests. AguardarConexao accepts loopback clients without end and hands each
 * one to ProcessarEmail on its own thread. That method answers every command with 250 until DATA,
 * gathers the lines up to a lone dot, adds them to the static Messages list and closes the
 * connection, so each connection yields one message.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.IO;

namespace Belririx.Test.Repositorios
{
    public class SMTPServer
    {
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly StreamReader reader;
        private readonly StreamWriter writer;

        /// <summary>
        /// Static lists shared by every connection; SMTPServerStarter empties them.
        /// </summary>
        public static IList<Thread> Threads = new List<Thread>();
        public static IList<string> Messages = new List<string>();

        public SMTPServer(TcpClient client)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.reader = new StreamReader(this.stream);
            // SMTP lines end in CRLF, and AutoFlush sends each reply at once, since the client
            // waits for it before sending its next command.
            this.writer = new StreamWriter(this.stream) { NewLine = "\r\n", AutoFlush = true };
        }

        public static void AguardarConexao()
        {
            try
            {
                // Loopback, on the port of the PortaServidorSmtp setting (25 without it); starting
                // fails if the port is taken or needs elevated rights, and that exception is swallowed.
                var tcpListener = new TcpListener(IPAddress.Loopback, Convert.ToInt32(ConfigurationManager.AppSettings["PortaServidorSmtp"] ?? "25"));
                tcpListener.Start();

                // Loops until an exception, such as an aborted thread, ends it in the catch below.
                while (true)
                {
                    var smtpServer = new SMTPServer(tcpListener.AcceptTcpClient());
                    var newThread = new Thread(smtpServer.ProcessarEmail);
                    newThread.Start();

                    // Kept so SMTPServerStarter.Stop can abort each handler.
                    Threads.Add(newThread);
                }
            }
            catch (Exception)
            {
                
            }
        }

        private void ProcessarEmail()
        {
            this.writer.WriteLine("220 localhost -- Fake proxy server");

            var line = this.reader.ReadLine();
            while (line != null)
            {
                // Exact, case-sensitive match; every other line, such as EHLO or MAIL FROM, gets
                // 250 OK.
                switch (line)
                {
                    case "DATA":
                        this.writer.WriteLine("354 End data with <CR><LF>.<CR><\u00AD LF>");
                        var message = new StringBuilder();
                        line = this.reader.ReadLine();
                        // Only the first data line is checked for a Subject header, which is left
                        // out of the body; the later lines are all kept. Lines Subject: Oi, Corpo
                        // and a dot store Corpo plus a newline.
                        if (line != null && line != ".")
                        {
                            if (line.StartsWith("Subject: "))
                            {
                                var subject = line.Substring(9);
                            }
                            else
                            {
                                message.AppendLine(line);
                            }
                            line = this.reader.ReadLine();
                            while (line != null && line != ".")
                            {
                                message.AppendLine(line);
                                line = this.reader.ReadLine();
                            }
                        }

                        // Stored even when the client disconnects before the dot; a lone dot as
                        // the first line gives an empty body.
                        var body = message.ToString();
                        Messages.Add(body);
                        this.writer.WriteLine("250 OK");
                        this.client.Close();
                        return;
                    default:
                        this.writer.WriteLine("250 OK");
                        break;
                }
                // The loop ends when the client closes the stream.
                line = this.reader.ReadLine();
            }
        }
    }
}

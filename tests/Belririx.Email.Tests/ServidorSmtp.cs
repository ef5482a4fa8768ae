using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Belririx.Test;
using NUnit.Framework;

namespace Belririx.Email.Tests
{
    /// <summary>
    /// Belririx.Test's SMTPServer on 127.0.0.1 at the PortaServidorSmtp setting (App.config), started once for
    /// every test of the assembly.
    /// </summary>
    [SetUpFixture]
    public class ServidorSmtp
    {
        public const int Porta = 2525;

        private static SMTPServerStarter servidor;

        public static System.Collections.Generic.IList<string> Mensagens => servidor.Messages;

        [OneTimeSetUp]
        public void Iniciar()
        {
            servidor = new SMTPServerStarter();
            servidor.Start();
            Thread.Sleep(300);
        }

        [OneTimeTearDown]
        public void Parar()
        {
            servidor.Stop();
        }

        /// <summary>
        /// A loopback port nobody listens on: the SMTP server down.
        /// </summary>
        public static int PortaSemServidor()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var porta = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return porta;
        }

        /// <summary>
        /// The server records a message when its DATA ends; the client may return a moment before.
        /// </summary>
        public static string[] AguardarMensagens(int quantidade)
        {
            for (var i = 0; i < 50 && Mensagens.Count < quantidade; i++)
                Thread.Sleep(100);
            return Mensagens.ToArray();
        }
    }
}

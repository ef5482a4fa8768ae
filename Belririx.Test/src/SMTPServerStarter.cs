/*
 * Runs SMTPServer's listener on a separate thread and exposes the bodies it captures; Stop aborts
 * the listener and every handler thread.
 */
using System.Collections.Generic;
using System.Threading;
using Belririx.Test.Repositorios;

namespace Belririx.Test
{
    public class SMTPServerStarter
    {
        private Thread thread;

        public SMTPServerStarter()
        {
            thread = null;
            // Replaces the shared lists, so messages from earlier instances are not seen.
            SMTPServer.Messages = new List<string>();
            SMTPServer.Threads = new List<Thread>();
        }

        public IList<string> Messages
        {
            get { return SMTPServer.Messages; }
        }

        public void Start()
        {
            thread = new Thread(SMTPServer.AguardarConexao);
            thread.Start();
        }

        public void Stop()
        {
            foreach (var thread in SMTPServer.Threads)
            {
                thread.Interrupt();
                thread.Abort();
            }
            // Stop needs Start first; until then the thread field is null.
            thread.Interrupt();
            thread.Abort();
        }
    }
}

/*
 * Tests whether a file can be opened exclusively, either once or by polling every second until a
 * timeout.
 */
using System;
using System.IO;
using System.Threading;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class VerificadorArquivoEmUso : IVerificadorArquivoEmUso
    {
        public bool ArquivoEmUso(string pathArquivo)
        {
            FileStream stream = null;

            try
            {
                // FileNotFoundException derives from IOException, so a missing file is also
                // reported as in use. Other exceptions propagate.
                stream = File.Open(pathArquivo, FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is still being written to
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        public virtual bool AguardarArquivoSerLiberado(string pathArquivo, int timeOut)
        {
            DateTime startTime = DateTime.Now;
            while (true)
            {
                try
                {
                    using (var stream = new FileStream(pathArquivo, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        return true;
                    }
                }
                catch (FileNotFoundException)
                {
                    // A missing file is caught before the general IOException handler, so the
                    // method returns false at once instead of waiting.
                    return false;
                }
                catch (IOException)
                {
                    // timeOut is in milliseconds. With 5000 it makes roughly six attempts one
                    // second apart and gives up at the first failure after 5000 ms.
                    if ((DateTime.Now - startTime).TotalMilliseconds > timeOut)
                        return false;

                    Thread.Sleep(1000);
                }
            }
        }
    }
}

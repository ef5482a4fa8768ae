/*
 * Sends bytes to a printer through a callback, pacing the sends. Data under 8192 bytes goes in one
 * send followed by the configured delay. Larger data goes in 8 KB chunks with a fixed 500 ms pause
 * after each, and the configured delay is not used. Example: 20000 bytes are sent as 8192, 8192
 * and 3616 bytes, with 1.5 s of pauses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PrintService.Impressao.Impressao
{
    public class QosImpressora
    {
        private readonly int delay;
        private readonly Action<byte[]> enviarBytes;

        public QosImpressora(int delay, Action<byte[]> enviarBytes)
        {
            this.delay = delay;
            this.enviarBytes = enviarBytes;
        }

        public void EnviarBytes(byte[] bytes)
        {
            if (bytes.Length < 8192)
            {
                enviarBytes.Invoke(bytes);
                if (delay > 0)
                    Thread.Sleep(delay);
            }
            else
            {
                foreach (var chunk in ChunkData(bytes, 8 * 1024))
                {
                    var listChunk = chunk.ToArray();
                    enviarBytes.Invoke(listChunk);
                    Thread.Sleep(500);
                }
            }
        }

        private IEnumerable<IEnumerable<TSource>> ChunkData<TSource>(IEnumerable<TSource> source, int chunkSize)
        {
            // Yields lazy slices, and Count() runs again on every step.
            for (int inicio = 0; inicio < source.Count(); inicio += chunkSize)
            {
                yield return source.Skip(inicio).Take(chunkSize);
            }
        }
    }
}

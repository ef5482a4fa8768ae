/*
 * Watches a folder for new or renamed files matching a pattern and notifies registered listeners
 * about each one after a delay. Watcher events and an initial scan of existing files feed a queue
 * guarded by sync. A dedicated thread drains that queue every 500 ms and hands each path to the
 * thread pool. There NotificarListeners sleeps, then calls every listener under syncLista.
 * Monitorar starts all of this, and Dispose stops the watcher and waits for the draining thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using log4net;
using System.Reflection;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class MonitoradorDeDiretorio : IMonitoradorDeDiretorio, IDisposable
    {
        private readonly List<IListenerNovoArquivo> listeners;
        private readonly FileSystemWatcher watcher;
        private int tempoEsperaNotificacao;
        private Thread monitorador;
        private readonly Queue<string> arquivos;
        private readonly object sync = new object();
        private readonly object syncLista = new object();
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MonitoradorDeDiretorio()
        {
            listeners = new List<IListenerNovoArquivo>();
            watcher = new FileSystemWatcher();
            watcher.Created+= new FileSystemEventHandler(OnChanged);
            watcher.Renamed+= new RenamedEventHandler(OnRenamed);
            watcher.Error+= new ErrorEventHandler(OnError);
            arquivos = new Queue<string>();    
        }

        private void AdicionarArquivo(string caminhoArquivo)
        {
            lock (sync)
            {
                arquivos.Enqueue(caminhoArquivo);
            }
        }

        /// <summary>
        /// This takes no lock itself, so callers must already hold sync, as
        /// NotificarArquivosPendentes does.
        /// </summary>
        string ObterArquivo()
        {
            return arquivos.Dequeue();
        }

        private static void OnError(object sender, ErrorEventArgs e)
        {
            logger.ErrorFormat("Erro: {0}", e.GetException());
        }

        public string Diretorio { get; private set; }

        public void Monitorar (string path, string monitorarFormato = "*.txt", int tempoEspera = 10000)
        {
            // Raises the thread pool minimum, since each queued notification occupies a pool
            // thread for its whole wait.
            ThreadPool.SetMinThreads(100, 500);
            tempoEsperaNotificacao = tempoEspera;
            Diretorio = path;
            watcher.Path = path;
            watcher.Filter = monitorarFormato;
            watcher.EnableRaisingEvents = true;
            monitorador = new Thread(NotificarArquivosPendentes);
            monitorador.Start();

            // The watcher is already enabled when existing files are scanned. A file created in
            // between can therefore be queued twice and reach listeners twice.
            NotificarArquivosJahExistentes(path, monitorarFormato);
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            AdicionarArquivo(e.FullPath);
        }

        private void OnRenamed(object sender, RenamedEventArgs e)
        {
            AdicionarArquivo(e.FullPath);
        }

        void NotificarListeners(object caminhoArquivo)
        {
            // With the default of 10000 ms, listeners hear about a file about ten seconds after it
            // leaves the queue.
            Thread.Sleep(tempoEsperaNotificacao);
            // Holding syncLista across every call makes notifications for different files run one
            // at a time after their sleeps. AdicionarListener waits for them too.
            lock (syncLista)
            {
                // A listener that throws is logged and the remaining listeners still run for that file.
                listeners.ForEach(c =>
                {
                    try
                    {
                        c.Notificar((string)caminhoArquivo);
                    }
                    catch (Exception ex)
                    {
                        logger.ErrorFormat("Erro: {0}", ex);
                    }
                });
            }
        }

        void NotificarArquivosJahExistentes(string path, string monitorarFormato)
        {
            var arquivosPadrao = Directory.GetFiles(path, monitorarFormato);
            foreach (var arquivo in arquivosPadrao)
                AdicionarArquivo(arquivo);
        }

        void NotificarArquivosPendentes()
        {
            // The loop ends once EnableRaisingEvents is false. Dispose joins this thread, so it
            // returns only after that happens.
            while (watcher.EnableRaisingEvents)
            {
                lock (sync)
                {
                    while (arquivos.Count > 0)
                    {
                        var caminhoArquivo = ObterArquivo();
                        ThreadPool.QueueUserWorkItem(NotificarListeners, caminhoArquivo);
                    }
                }
                
                Thread.Sleep(500);
            }
        }

        public void AdicionarListener(IListenerNovoArquivo listenerNovoArquivo)
        {
            lock (syncLista)
            {
                listeners.Add(listenerNovoArquivo);
            }
        }

        /// <summary>
        ///  Bloqueia a thread chamadora até que a fila de arquivos pendentes esteja vazia.
        /// </summary>
        public void EsperarTodosArquivosSeremNotificados()
        {
            // Returns once the queue is empty, which can be before listeners run, since each
            // dequeued path still sleeps in the pool first.
            do
            {
                Thread.Sleep(500);
            } while (arquivos.Count > 0);
        }

        public void Dispose()
        {
            watcher.Dispose();
            if (monitorador != null)
                monitorador.Join();
        }
    }
}

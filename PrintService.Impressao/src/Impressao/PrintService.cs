/*
 * Keeps one shared PrintService that hands out a cancellation token, records tasks and lets
 * callers wait for all of them. Cancelling signals the token and drops the shared instance, so the
 * next UniqueInstance access builds a fresh service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PrintService.Impressao.Impressao
{
    public sealed class PrintService : IDisposable
    {
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Captured in the constructor, so this token still reports cancellation after the source
        /// is cleared.
        /// </summary>
        private readonly CancellationToken cancellationToken;
        private static Lazy<PrintService> instance;
        private static Lazy<PrintService> Instance
        {
            get
            {
                // Rebuilds the Lazy after CancelarExecucaoDasTarefas resets the field to null.
                return instance ?? (instance = new Lazy<PrintService>(() => new PrintService()));
            }
        }
        public static PrintService UniqueInstance
        {
            get
            {
                return Instance.Value;
            }
        }

        private readonly IList<Task> tarefasEmExecucao = new List<Task>();

        private PrintService()
        {
            this.cancellationTokenSource = new CancellationTokenSource();
            this.cancellationToken = this.cancellationTokenSource.Token;
        }

        public CancellationToken CancellationToken
        {
            get
            {
                return cancellationToken;
            }
        }

        public void CancelarExecucaoDasTarefas()
        {
            this.cancellationTokenSource.Cancel();
            this.cancellationTokenSource = null;

            // Holders of this object keep its cancelled token and task list.
            instance = null;
        }

        public void AdicionarTarefaEmExecucao(Task tarefaEmExecucao)
        {
            this.tarefasEmExecucao.Add(tarefaEmExecucao);
        }

        public void AguardarFinalizacaoTarefasEmExecucao()
        {
            // Waits on a snapshot, so tasks added meanwhile are skipped; faulted or cancelled
            // tasks raise AggregateException.
            Task.WaitAll(tarefasEmExecucao.ToArray());
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null once CancelarExecucaoDasTarefas has run.
                if (this.cancellationTokenSource != null)
                {
                    this.cancellationTokenSource.Dispose();
                    this.cancellationTokenSource = null;
                }
            }
        }
    }
}

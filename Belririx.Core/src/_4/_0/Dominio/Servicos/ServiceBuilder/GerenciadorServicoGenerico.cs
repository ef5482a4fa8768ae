/*
 * Runs one IServicoGenerico repeatedly on a System.Timers.Timer that fires every tempoSegundos
 * seconds, set up as soon as the object is constructed. Each tick starts a Task that first applies
 * the optional thread configuration and then runs the service. A run is skipped while a previous
 * one is still flagged as in progress. Any exception thrown by the service is logged and
 * swallowed, so later ticks keep running.
 */
using log4net;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;

namespace Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder
{
    public class GerenciadorServicoGenerico
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IConfiguracoesThread configuracoesThread;
        private readonly IServicoGenerico servicoGenerico;
        private readonly int tempoSegundos;
        /// <summary>
        /// Read and written from thread-pool tasks; volatile makes each task see the latest value
        /// when it decides whether to skip.
        /// </summary>
        private volatile bool servicoEmExecucao;

        public GerenciadorServicoGenerico(IServicoGenerico servicoGenerico, int tempoSegundos, IConfiguracoesThread configuracoesThread = null)
        {
            this.servicoGenerico = servicoGenerico;
            this.tempoSegundos = tempoSegundos;
            this.configuracoesThread = configuracoesThread;
            Iniciar();
        }

       private void Iniciar()
       {
           // An interval of 0 or less creates no timer at all. Otherwise seconds become
           // milliseconds, e.g. 15 becomes 15000.
           if (tempoSegundos > 0)
            {
               var timer = new Timer
                {
                    Interval = tempoSegundos * 1000,
                    Enabled = true
                };
                // The first run comes one full interval after construction; nothing runs
                // immediately.
                timer.Elapsed += ExecutarTask;
           }
       }

        private void ExecutarTask(object sender, ElapsedEventArgs e)
        {
            // The work is moved onto a task, so the timer's Elapsed thread returns right away and
            // a slow service does not hold it.
            Task.Factory.StartNew(() =>
                                      {
                                          if (configuracoesThread != null)
                                              configuracoesThread.Configurar();
                                          ExecutarServico();
                                      });
        }

        void ExecutarServico()
        {
            // If the flag is still set from an earlier tick, this tick does nothing; it does not
            // queue a later run.
            if (!servicoEmExecucao)
                try
                {
                    servicoEmExecucao = true;
                    servicoGenerico.Executar();
                }
                catch (Exception ex)
                {
                    logger.ErrorFormat("Erro na execução do serviço. Mensagem de erro: {0}", ex);
                }
                finally
                {
                    // Cleared in finally so that a service which throws still allows the next tick
                    // to run.
                    servicoEmExecucao = false;
                }
           
        }

    }
}

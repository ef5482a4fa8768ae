/*
 * Schedules a handler to run repeatedly on a System.Timers.Timer.
 */
using System.Timers;
using PrintService.Dominio.Servico;

namespace PrintService.Impressao.Runners
{
    public class TaskRunner : ITaskRunner
    {
        private Timer timer;

        public void Run(ElapsedEventHandler methodToRun, double segundosIntervalo)
        {
            // Timer takes milliseconds, so 30 seconds becomes 30000.
            timer = new Timer(segundosIntervalo * 1000);
            timer.Elapsed += methodToRun;
            timer.Start();
        }
    }
}

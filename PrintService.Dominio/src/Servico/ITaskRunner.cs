/*
 * Schedules a timer-elapsed handler with its interval given in seconds.
 */
using System.Timers;

namespace PrintService.Dominio.Servico
{
    public interface ITaskRunner
    {
        void Run(ElapsedEventHandler methodToRun, double segundosIntervalo);
    }
}

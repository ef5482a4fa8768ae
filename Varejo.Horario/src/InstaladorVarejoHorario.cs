/*
 * Binds IConsultadorHorarioBrasilia to the NTP implementation and IProvedorDataHora to
 * ProvedorDataHora, passing true in both registrations.
 */
using Varejo.Core.IoC;
using Varejo.Horario.DataHoraBrasilia;

namespace Varejo.Horario
{
    public class InstaladorVarejoHorario : IInstaladorIoC
    {
        public void Instalar(IContainerIoC container)
        {
            container.Registrar<IConsultadorHorarioBrasilia, ConsultadorHorarioBrasiliaViaNtp>(true);

            container.Registrar<IProvedorDataHora, ProvedorDataHora>(true);
        }
    }
}

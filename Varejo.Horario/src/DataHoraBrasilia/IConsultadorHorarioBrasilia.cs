/*
 * Contract for reading NTP-based current time or its offset from the machine clock.
 */
using System;

namespace Varejo.Horario.DataHoraBrasilia
{
    public interface IConsultadorHorarioBrasilia
    {
        DateTime ObterDataEHoraDeBrasilia();

        double ObterOffsetMilisegundosEmRelacaoHoraBrasilia();
    }
}

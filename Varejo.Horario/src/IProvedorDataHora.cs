/*
 * Exposes the current Brasília time; ProvedorDataHora implements it via a stored offset.
 */
using System;

namespace Varejo.Horario
{
    public interface IProvedorDataHora
    {
        DateTime HorarioBrasilia { get; }
    }
}

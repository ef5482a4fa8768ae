/*
 * Read-only data a cancellation request carries: date and time, reason, the authorized note's
 * protocol and key, and the emission environment.
 */
using System;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.Cancelamentos
{
    public interface IDadosCancelamento
    {
        DateTime DataHora { get; }
        string Motivo { get; }
        string ProtocoloNotaAutorizada { get; }
        string ChaveNotaAutorizada { get; }
        AmbienteEmissao AmbienteEmissao { get; }
    }
}

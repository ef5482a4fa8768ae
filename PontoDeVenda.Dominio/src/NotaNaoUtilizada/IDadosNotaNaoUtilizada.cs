/*
 * Data about an unused note, used to cancel or invalidate it: environment, emission time, series,
 * number, contingency flag, reason and key.
 */
using System;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.NotaNaoUtilizada
{
    public interface IDadosNotaNaoUtilizada
    {
        AmbienteEmissao AmbienteEmissao { get; }
        DateTime DataHoraEmissao { get; }
        int Serie { get; }
        int Numero { get; }
        bool EmContingencia { get; }
        string Motivo { get; }
        string Chave { get; }
    }
}

/*
 * Data for a number-range invalidation request: environment, reason, CNPJ, series, and the start
 * and end numbers.
 */
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.Inutilizacoes
{
    public interface IDadosInutilizacao
    {
        AmbienteEmissao AmbienteEmissao { get; }
        string Motivo { get; }
        long Cnpj { get; }
        int Serie { get; }
        int NumeracaoInicio { get; }
        int NumeracaoFim { get; }
    }
}

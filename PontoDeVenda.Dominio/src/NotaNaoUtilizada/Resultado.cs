/*
 * Read-only result of handling a sale's note: flags for requested cancellation, requested
 * inutilization or resending, a reason, and data for each outcome. The sale data carries key,
 * protocol, authorization time and the note XML.
 */
using System.Xml;

namespace PontoDeVenda.Dominio.NotaNaoUtilizada
{
    public interface IResultadoNotaNaoUtilizada
    {
        bool FoiSolicitadoCancelamento { get; }

        bool FoiSolicitadaInutilizacao { get; }

        bool DeveReenviar { get; }

        string Motivo { get; }

        IResultadoVenda DadosVenda { get; }

        IResultadoCancelamento DadosCancelamento { get; }

        IResultadoInutilizacao DadosInutilizacao { get; }
    }

    public interface IResultadoVenda
    {
        string Chave { get; }

        string Protocolo { get; }

        string DataHoraAutorizacao { get; }

        XmlDocument Xml { get; }
    }
}

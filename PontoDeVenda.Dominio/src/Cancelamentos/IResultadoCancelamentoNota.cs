/*
 * Outcome of a cancellation request: success flag, reason, whether it may be requested again, and
 * the returned XML.
 */
using System.Xml;

namespace PontoDeVenda.Dominio.Cancelamentos
{
    public interface IResultadoCancelamentoNota
    {
        bool Sucesso { get; }
        string Motivo { get; }
        bool PodeSolicitarCancelamentoNovamente { get; }
        XmlDocument Xml { get; }
    }
}

/*
 * Cancellation outcome for an unused note: success, reason, protocol and returned XML.
 */
using System.Xml;

namespace PontoDeVenda.Dominio.NotaNaoUtilizada
{
    public interface IResultadoCancelamento
    {
        bool Sucesso { get; }
        string Motivo { get; }
        string Protocolo { get; }
        XmlDocument Xml { get; }
    }
}

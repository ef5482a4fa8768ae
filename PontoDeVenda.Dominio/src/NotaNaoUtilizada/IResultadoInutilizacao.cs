/*
 * Invalidation outcome for an unused note, with the same shape as IResultadoCancelamento: success,
 * reason, protocol, XML.
 */
using System.Xml;

namespace PontoDeVenda.Dominio.NotaNaoUtilizada
{
    public interface IResultadoInutilizacao
    {
        bool Sucesso { get; }
        string Motivo { get; }
        string Protocolo { get; }
        XmlDocument Xml { get; }
    }
}

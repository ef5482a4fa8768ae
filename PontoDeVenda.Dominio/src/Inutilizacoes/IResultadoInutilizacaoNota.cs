/*
 * Outcome of an invalidation request: reason, success flag and the returned XML.
 */
using System.Xml;

namespace PontoDeVenda.Dominio.Inutilizacoes
{
    public interface IResultadoInutilizacaoNota
    {
        string Motivo { get; }
        bool Sucesso { get; }
        XmlDocument Xml { get; }
    }
}

/*
 * Data of a generated note: its XML, key, two query URLs, authorization protocol, authorization
 * date and time kept as text, total taxes and a closing message.
 */
using System.Xml;

namespace PontoDeVenda.Dominio.EmissaoNFCe
{
    public interface IDadosNotaGerada
    {
        XmlDocument XmlNota { get; }
        string Chave { get; }
        string UrlConsultaSefaz { get; }
        string UrlConsultaNFCe { get; }
        string ProtocoloAutorizacao { get; }
        string DataHoraAutorizacao { get; }
        decimal TotalTributos { get; }
        string MensagemFinal { get; }
    }
}

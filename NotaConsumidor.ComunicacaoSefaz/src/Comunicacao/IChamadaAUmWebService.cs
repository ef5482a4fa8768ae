using System.Net;
using System.Xml;
using Belririx.Certificado.Dominio.ObjetosDeValor;

namespace NotaConsumidor.ComunicacaoSefaz.Comunicacao
{
    /// <summary>
    /// One SOAP call to a SEFAZ web service; nfeDadosMsg goes out and the reply comes back.
    /// </summary>
    public interface IChamadaAUmWebService
    {
        string Url { get; set; }

        IWebProxy Proxy { get; set; }

        int Timeout { get; set; }

        ICertificado Certificado { get; set; }

        XmlDocument FazerRequisicao(XmlNode nfeDadosMsg);
    }
}

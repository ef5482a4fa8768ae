/*
 * Client for the SEFAZ protocol-query SOAP 1.2 operation nfeConsultaNF, which
 * ComunicadorWebService creates for NFCeConsulta. FazerRequisicao returns the answer found inside
 * nfeResultMsg as a standalone document.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace NotaConsumidor.ComunicacaoSefaz
{
    /// <summary>
    /// NFeConsultaProtocolo4 (NF-e/NFC-e 4.00, SOAP 1.2): operation nfeConsultaNF.
    /// </summary>
    [WebServiceBinding(Name = "NFeConsultaProtocolo4Soap12", Namespace = Ns)]
    public class ChamadaNFeConsultaProtocolo4 : ChamadaAUmWebServiceSoap
    {
        /// <summary>
        /// This one value serves as the binding namespace, the SOAPAction prefix and the namespace
        /// of both message elements.
        /// </summary>
        private const string Ns = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4";

        public ChamadaNFeConsultaProtocolo4()
        {
            // The protocol version is set here so that it applies from the first call, matching
            // the Soap12 binding named above.
            SoapVersion = SoapProtocolVersion.Soap12;
        }

        public override XmlDocument FazerRequisicao(XmlNode nfeDadosMsg)
        {
            return ConteudoResultMsg.Obter(nfeConsultaNF(nfeDadosMsg));
        }

        [SoapDocumentMethod(Ns + "/nfeConsultaNF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = Ns)]
        public XmlNode nfeConsultaNF([XmlElement(Namespace = Ns)] XmlNode nfeDadosMsg)
        {
            // The element 0 of Invoke's result is the nfeResultMsg node, which FazerRequisicao
            // then unwraps.
            return (XmlNode)Invoke("nfeConsultaNF", new object[] { nfeDadosMsg })[0];
        }
    }
}

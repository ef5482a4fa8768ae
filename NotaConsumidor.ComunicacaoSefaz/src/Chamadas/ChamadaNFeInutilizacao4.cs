/*
 * Client for the SEFAZ number-voiding SOAP 1.2 operation nfeInutilizacaoNF, which
 * ComunicadorWebService creates for NFCeInutilizacao. FazerRequisicao sends the signed request's
 * root and returns the retInutNFe taken out of nfeResultMsg.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace NotaConsumidor.ComunicacaoSefaz
{
    /// <summary>
    /// NFeInutilizacao4 (NF-e/NFC-e 4.00, SOAP 1.2): operation nfeInutilizacaoNF.
    /// </summary>
    [WebServiceBinding(Name = "NFeInutilizacao4Soap12", Namespace = Ns)]
    public class ChamadaNFeInutilizacao4 : ChamadaAUmWebServiceSoap
    {
        /// <summary>
        /// The binding namespace, the SOAPAction prefix and the request and result element
        /// namespaces are all derived from this value.
        /// </summary>
        private const string Ns = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4";

        public ChamadaNFeInutilizacao4()
        {
            SoapVersion = SoapProtocolVersion.Soap12;
        }

        public override XmlDocument FazerRequisicao(XmlNode nfeDadosMsg)
        {
            return ConteudoResultMsg.Obter(nfeInutilizacaoNF(nfeDadosMsg));
        }

        [SoapDocumentMethod(Ns + "/nfeInutilizacaoNF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = Ns)]
        public XmlNode nfeInutilizacaoNF([XmlElement(Namespace = Ns)] XmlNode nfeDadosMsg)
        {
            // With Bare parameters the node is the whole body content; the first element of
            // Invoke's result holds the nfeResultMsg node.
            return (XmlNode)Invoke("nfeInutilizacaoNF", new object[] { nfeDadosMsg })[0];
        }
    }
}

/*
 * Client for the SEFAZ batch-result SOAP 1.2 operation nfeRetAutorizacaoLote, which
 * ComunicadorWebService creates for NFCeRetAutorizacao. FazerRequisicao sends the query and
 * returns the answer unwrapped from nfeResultMsg.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace NotaConsumidor.ComunicacaoSefaz
{
    /// <summary>
    /// NFeRetAutorizacao4 (NF-e/NFC-e 4.00, SOAP 1.2): operation nfeRetAutorizacaoLote.
    /// </summary>
    [WebServiceBinding(Name = "NFeRetAutorizacao4Soap12", Namespace = Ns)]
    public class ChamadaNFeRetAutorizacao4 : ChamadaAUmWebServiceSoap
    {
        /// <summary>
        /// This one value supplies the binding namespace, the SOAPAction prefix and the namespace
        /// of both the request and result elements.
        /// </summary>
        private const string Ns = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRetAutorizacao4";

        public ChamadaNFeRetAutorizacao4()
        {
            SoapVersion = SoapProtocolVersion.Soap12;
        }

        public override XmlDocument FazerRequisicao(XmlNode nfeDadosMsg)
        {
            return ConteudoResultMsg.Obter(nfeRetAutorizacaoLote(nfeDadosMsg));
        }

        [SoapDocumentMethod(Ns + "/nfeRetAutorizacaoLote", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = Ns)]
        public XmlNode nfeRetAutorizacaoLote([XmlElement(Namespace = Ns)] XmlNode nfeDadosMsg)
        {
            // Under Bare style the node goes directly into the SOAP body; the first entry of
            // Invoke's result is the nfeResultMsg node.
            return (XmlNode)Invoke("nfeRetAutorizacaoLote", new object[] { nfeDadosMsg })[0];
        }
    }
}

/*
 * Client for the SEFAZ batch-authorization SOAP 1.2 operation nfeAutorizacaoLote, which
 * ComunicadorWebService creates for both NFCeAutorizacaoComZip and NFCeAutorizacaoSemZip.
 * FazerRequisicao sends the caller's element and passes the returned nfeResultMsg to
 * ConteudoResultMsg.Obter.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace NotaConsumidor.ComunicacaoSefaz
{
    /// <summary>
    /// NFeAutorizacao4 (NF-e/NFC-e 4.00, SOAP 1.2): operation nfeAutorizacaoLote.
    /// </summary>
    [WebServiceBinding(Name = "NFeAutorizacao4Soap12", Namespace = Ns)]
    public class ChamadaNFeAutorizacao4 : ChamadaAUmWebServiceSoap
    {
        /// <summary>
        /// The binding namespace, the SOAPAction prefix and both message element namespaces all
        /// come from this one value.
        /// </summary>
        private const string Ns = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4";

        public ChamadaNFeAutorizacao4()
        {
            SoapVersion = SoapProtocolVersion.Soap12;
        }

        public override XmlDocument FazerRequisicao(XmlNode nfeDadosMsg)
        {
            return ConteudoResultMsg.Obter(nfeAutorizacaoLote(nfeDadosMsg));
        }

        [SoapDocumentMethod(Ns + "/nfeAutorizacaoLote", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = Ns)]
        public XmlNode nfeAutorizacaoLote([XmlElement(Namespace = Ns)] XmlNode nfeDadosMsg)
        {
            // Bare style puts the node straight into the SOAP body, and the first element of
            // Invoke's result is the nfeResultMsg node.
            return (XmlNode)Invoke("nfeAutorizacaoLote", new object[] { nfeDadosMsg })[0];
        }
    }
}

/*
 * Client for the SEFAZ event-reception SOAP 1.2 operation nfeRecepcaoEvento, which
 * ComunicadorWebService creates for NFCeRecepcaoEvento. FazerRequisicao returns the answer inside
 * nfeResultMsg as its own document.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace NotaConsumidor.ComunicacaoSefaz
{
    /// <summary>
    /// NFeRecepcaoEvento4 (NF-e/NFC-e 4.00, SOAP 1.2): operation nfeRecepcaoEvento.
    /// </summary>
    [WebServiceBinding(Name = "NFeRecepcaoEvento4Soap12", Namespace = Ns)]
    public class ChamadaNFeRecepcaoEvento4 : ChamadaAUmWebServiceSoap
    {
        /// <summary>
        /// The binding namespace, the SOAPAction prefix and both element namespaces are built from
        /// this single value.
        /// </summary>
        private const string Ns = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4";

        public ChamadaNFeRecepcaoEvento4()
        {
            // SOAP 1.2 is chosen in the constructor so that every call made through this instance
            // uses the Soap12 binding.
            SoapVersion = SoapProtocolVersion.Soap12;
        }

        public override XmlDocument FazerRequisicao(XmlNode nfeDadosMsg)
        {
            return ConteudoResultMsg.Obter(nfeRecepcaoEvento(nfeDadosMsg));
        }

        [SoapDocumentMethod(Ns + "/nfeRecepcaoEvento", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = Ns)]
        public XmlNode nfeRecepcaoEvento([XmlElement(Namespace = Ns)] XmlNode nfeDadosMsg)
        {
            // Bare style makes the node the body content itself; Invoke's result element 0 is the
            // nfeResultMsg node.
            return (XmlNode)Invoke("nfeRecepcaoEvento", new object[] { nfeDadosMsg })[0];
        }
    }
}

/*
 * Serves as the base for SOAP calls to the Sefaz web services: subclasses implement
 * FazerRequisicao, while this class supplies the client certificate and chooses the transport.
 * When the UseCURL app setting is true, GetWebRequest builds a CurlWebRequest carrying the
 * certificate, timeout, credentials and proxy, and GetWebResponse takes its response directly;
 * otherwise both defer to SoapHttpClientProtocol. Certificado must be set before a call made
 * through CURL, since that request is built from it.
 */
using System;
using System.Configuration;
using System.Net;
using System.Reflection;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using Belririx.Certificado.Dominio.ObjetosDeValor;
using Belririx.CURL;
using log4net;

namespace NotaConsumidor.ComunicacaoSefaz {
	using System.Xml.Serialization;


    [WebServiceBinding(Name = "TempName", Namespace = "http://tempuri.org/")]
    public abstract class ChamadaAUmWebServiceSoap : SoapHttpClientProtocol, IChamadaAUmWebService
    {
        /// <summary>
        /// These explicit interface members forward to the inherited SoapHttpClientProtocol
        /// properties.
        /// </summary>
        string IChamadaAUmWebService.Url { get { return Url; } set { Url = value; } }

        IWebProxy IChamadaAUmWebService.Proxy { get { return Proxy; } set { Proxy = value; } }

        int IChamadaAUmWebService.Timeout { get { return Timeout; } set { Timeout = value; } }

        private ICertificado certificado;

        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public abstract XmlDocument FazerRequisicao(XmlNode nfeDadosMsg);

        public ICertificado Certificado
        {
            get
            {
                return certificado;
            }
            // Each assignment appends to ClientCertificates, so earlier certificates stay in the
            // collection alongside the new one.
            set
            {
                certificado = value;
                var certificate = value.CertificadoExposto;
                ClientCertificates.Add(certificate);
            }
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            if (UsarCurl)
            {
                return request.GetResponse();
            }

            return base.GetWebResponse(request);
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            logger.DebugFormat("Usando CURL: {0} para comunicação com WS", UsarCurl);

            if (UsarCurl)
            {
                var request = new CurlWebRequest(uri);
                request.Certificate = new Certificate(certificado.Bytes, certificado.Senha, certificado.CertificadoExposto);
                request.Timeout = Timeout;
                request.Credentials = Credentials;
                request.Proxy = Proxy;
                return request;
            }

            return base.GetWebRequest(uri);
        }

        public bool UsarCurl
        {
            get
            {
                // Read on every call; a missing setting means false, and bool.Parse throws
                // FormatException for any text other than true or false, ignoring case.
                return bool.Parse(ConfigurationManager.AppSettings["UseCURL"] ?? "false");
            }
        }
    }
}

/*
 * Adapts libcurl to the WebRequest API. Callers write the body through GetRequestStream and set
 * the method, headers, content type, proxy and credentials as on any WebRequest, and GetResponse
 * then hands the whole object to a new CurlRequest. The returned Resposta is logged, at Debug
 * level for 200 and at Error level otherwise. It is then wrapped in a CurlWebResponse, or thrown
 * inside a WebException for statuses of 300 and above.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using log4net;
using log4net.Core;

namespace Belririx.CURL
{
    public class CurlWebRequest : WebRequest
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Uri uri {
            get;
            private set;
        }

        public Certificate Certificate { get; set; }

        /// <summary>
        /// GetRequestStream returns this same instance on every call, so repeated writes accumulate
        /// into one body.
        /// </summary>
        private readonly MemoryStream stream = new MemoryStream();
        private WebHeaderCollection webHeaderCollection = new WebHeaderCollection();

        public MemoryStream MemoryStream
        {
            get { return stream; }
        }

        /// <summary>
        /// The value is in milliseconds, as in WebRequest, so 100000 is 100 seconds.
        /// </summary>
        public override int Timeout { get; set; } = 100000;

        public CurlWebRequest(Uri uri)
        {
            this.uri = uri;
        }

        public override WebResponse GetResponse()
        {
            var requisicao = new CurlRequest();
            // Transport failures throw from here as a WebException with SendFailure, before any of
            // the logging below runs.
            var resposta = requisicao.FazerRequisicao(this);

            // Any status other than 200 logs at Error, so a 201 or 204 is still returned normally
            // but is logged as an error.
            var loggerLevel = resposta.CodigoResposta == 200 ? Level.Debug : Level.Error;

            logger.Logger.Log(logger.GetType(), loggerLevel, $"Código resposta recebida: '{resposta.CodigoResposta}'", null);

            logger.Logger.Log(logger.GetType(), loggerLevel, "Inicio do log da comunicação", null);

            if (resposta.Headers != null)
            {
                logger.Logger.Log(logger.GetType(), loggerLevel, "Cabeçalhos recebidos", null);

                logger.Logger.Log(logger.GetType(), loggerLevel, System.Text.Encoding.UTF8.GetString(resposta.Headers), null);
            }
            else
            {
                logger.Logger.Log(logger.GetType(), loggerLevel, "Nenhum cabeçalho recebido", null);
            }

            if (resposta.Conteudo != null)
            {
                logger.Logger.Log(logger.GetType(), loggerLevel, "Resposta recebida", null);
                logger.Logger.Log(logger.GetType(), loggerLevel, System.Text.Encoding.UTF8.GetString(resposta.Conteudo), null);
            }
            else
            {
                logger.Logger.Log(logger.GetType(), loggerLevel, "Nenhuma resposta recebida", null);
            }

            // ReSharper disable once InvertIf
            if (resposta.CodigoResposta >= 300)
            {
                // When there is no body, the exception carries no Response. Otherwise the caller
                // can read the status and body, for example a 500 SOAP fault, from
                // WebException.Response.
                if (resposta.Conteudo == null)
                {
                    throw new WebException(
                        $"Código resposta recebida: '{resposta.CodigoResposta}'",
                        WebExceptionStatus.ProtocolError);
                }

                throw new WebException(
                    $"Código resposta recebida: '{resposta.CodigoResposta}'",
                    null,
                    WebExceptionStatus.ProtocolError,
                    new CurlWebResponse(resposta));
            }

            return new CurlWebResponse(resposta);
        }

        public override Stream GetRequestStream()
        {
            return MemoryStream;
        }

        public override Uri RequestUri
        {
            get { return uri; }
        }

        public override string Method { get; set; }
        public override WebHeaderCollection Headers
        {
            get { return webHeaderCollection; }
            set { webHeaderCollection = value; }
        }
        public override long ContentLength { get; set; }
        public override string ContentType { get; set; }
        public override IWebProxy Proxy { get; set; }
        public override string ConnectionGroupName { get; set; }
        public override ICredentials Credentials { get; set; }
        public override bool UseDefaultCredentials { get; set; }
    }
}

/*
 * Sends synchronous HTTP GET and POST requests through HttpWebRequest and returns the whole
 * response body as one string. Each call builds and disposes its own request and response, so
 * nothing is shared between calls except the logger. The POST path writes the body and closes the
 * request stream before asking for the response, logging each stage at debug level.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using log4net;

namespace Belririx.Http
{
    public class ClienteHttp : IClienteHttp
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string EfetuarRequisicaoGet(string uri)
        {
            // A new request per call. GetResponse throws WebException for error status codes, so
            // only successful bodies are read.
            var request = (HttpWebRequest) HttpWebRequest.Create(uri);
            request.Method = "GET";

            using (var response = (HttpWebResponse) request.GetResponse())
            {
                using (Stream streamResponse = response.GetResponseStream())
                {
                    // Turns a missing response stream into an exception with a Portuguese message
                    // instead of reading from null.
                    if (streamResponse == null)
                        throw new NullReferenceException("Retorno da requisição está nulo.");

                    using (var streamReader = new StreamReader(streamResponse))
                        return streamReader.ReadToEnd();
                }
            }
        }

        public string EfetuarRequisicaoPost(string uri, string conteudo)
        {
            var request = (HttpWebRequest)HttpWebRequest.Create(uri);
            request.ContentType = "text/json";
            request.Method = "POST";
            request.KeepAlive = false;
            
            // Value in milliseconds: 600000 ms is ten minutes of waiting for the response.
            request.Timeout = 600000;

            logger.Debug("Abrindo a conexão!");
            // Disposing the writer closes the request stream, which has to happen before
            // GetResponse is called.
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                logger.Debug("Escrevendo - conteudo na requisição");
                streamWriter.Write(conteudo);
            }

            logger.Debug("Obtendo a resposta");
            string resultadoResponse;
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                Stream streamResponse = response.GetResponseStream();
                if (streamResponse == null)
                    throw new NullReferenceException("Retorno da requisição está nulo.");

                using (var streamReader = new StreamReader(streamResponse))
                {
                    resultadoResponse = streamReader.ReadToEnd();
                    // Writes the entire response body to the debug log.
                    logger.DebugFormat("Resposta obtida. {0}", resultadoResponse);
                }
            }
            logger.Debug("Conexão encerrada");
            return resultadoResponse;
        }

    }
}

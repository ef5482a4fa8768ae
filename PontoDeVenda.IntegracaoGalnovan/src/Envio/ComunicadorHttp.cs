/*
 * Talks to the remote HTTP service over a cookie session. The constructor picks the base URI from
 * a setting, and each request built by MontarHttpRequest first logs in through Autenticar when the
 * shared cookie container is null or empty. Autenticar posts credentials decrypted from a setting
 * as a form and keeps the returned cookies, which later requests reuse. Enviar posts JSON and
 * reports only the status code, refreshing the session on a 401. Obter issues a GET and hands back
 * the open response.
 */
using Newtonsoft.Json;
using PontoDeVenda.Dominio.Criptografia;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Reflection;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.IntegracaoGalnovan.Envio
{
    public class ComunicadorHttp : IComunicadorHttp
    {
        private const string ContentType = "application/json";
        private const string Salt = "PdvGratuito";

        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared by every request built here and replaced as a whole on each successful login.
        /// While it is null or empty, the next request logs in first.
        /// </summary>
        private CookieContainer cookieContainer;
        private readonly string uriBase;
        private readonly IAmbienteExecucao ambiente;

        /// <summary>
        /// In the development environment, every "prd" in the configured URI is replaced by "demo".
        /// </summary>
        public ComunicadorHttp(IAmbienteExecucao ambiente)
        {
            var uri = ConfigurationManager.AppSettings["UriGalnovan"];
            if (ambiente.EhAmbienteDesenvolvimento)
                uri = uri.Replace("prd", "demo");

            // Paths are appended to this base with no separator added, so the setting and the
            // paths passed in must join correctly as written.
            this.uriBase = uri;
            this.ambiente = ambiente;
        }

        /// <summary>
        /// Returns the response status code. Any failure other than a 401 response is logged and
        /// reported as Forbidden, so callers see the same code for a network error and a real 403.
        /// </summary>
        public HttpStatusCode Enviar(string caminho, object dados)
        {
            HttpWebResponse httpResponse = null;

            try
            {
                var httpRequest = Requisicao(caminho, "POST");

                // With no data, the POST goes out with an empty body and a zero Content-Length.
                if (dados != null)
                {
                    using (var streamWriter = new StreamWriter(httpRequest.GetRequestStream()))
                    {
                        streamWriter.Write(JsonConvert.SerializeObject(dados));
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                }
                else
                    httpRequest.ContentLength = 0;

                // GetResponse throws on a 401; its response is taken so the check below sees it.
                try
                {
                    httpResponse = httpRequest.GetResponse() as HttpWebResponse;
                }
                catch (WebException erro) when ((erro.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    httpResponse = (HttpWebResponse)erro.Response;
                }

                // The new session only helps later calls: this request is not resent, and its
                // Unauthorized status is still returned to the caller.
                if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                    Autenticar();

                return httpResponse.StatusCode;
            }
            catch (Exception ex)
            {
                logger.Error("Erro ao enviar os dados.", ex);
                return HttpStatusCode.Forbidden;
            }
            finally
            {
                // httpResponse is null when GetResponse threw something other than a 401, and then
                // there is nothing to close.
                if (httpResponse != null)
                {
                    httpResponse.Close();
                    httpResponse.Dispose();
                }
            }
        }

        /// <summary>
        /// Unlike Enviar, errors from GetResponse propagate here, and the caller must close the
        /// returned response.
        /// </summary>
        public HttpWebResponse Obter(string caminho, IDictionary<string, string> parametros)
        {
            if (parametros != null)
            {
                var urlParametros = "";

                foreach (var parametro in parametros)
                {
                    if (!string.IsNullOrWhiteSpace(urlParametros))
                        urlParametros += "&";

                    // Pairs are joined as key=value with "&" between them, inserted as given. For
                    // a=1 and b=2 the path gains "?a=1&b=2", and an empty dictionary leaves a bare
                    // "?".
                    urlParametros += parametro.Key + "=" + parametro.Value;
                }

                caminho += "?" + urlParametros;
            }

            var httpRequest = Requisicao(caminho, "GET");

            return httpRequest.GetResponse() as HttpWebResponse;
        }

        private HttpWebRequest Requisicao(string caminho, string metodo)
        {
            var httpRequest = MontarHttpRequest(caminho, metodo);

            return httpRequest;
        }

        private HttpWebRequest MontarHttpRequest(string caminho, string metodo)
        {
            // Lazy login: the first request, or one made after a login that stored no cookies,
            // authenticates before the request is built.
            if (cookieContainer == null || cookieContainer.Count == 0)
                Autenticar();

            var httpRequest = WebRequest.Create(this.uriBase + caminho) as HttpWebRequest;
            httpRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            httpRequest.Method = metodo;
            httpRequest.ContentType = ContentType;
            // Because every request uses the shared container, cookies set in server responses
            // update the session for later calls.
            httpRequest.CookieContainer = cookieContainer;
            // The timeout is in milliseconds, so each request gets 15 seconds.
            httpRequest.Timeout = 15000;

            return httpRequest;
        }

        public void Autenticar()
        {
            var httpRequest = WebRequest.Create(this.uriBase + "ControleAcesso/Sessao/Entrar") as HttpWebRequest;
            httpRequest.Method = "POST";
            httpRequest.ContentType = "application/x-www-form-urlencoded";
            // With redirects off, a login answered by a 302 returns that response itself, and its
            // cookies are kept below.
            httpRequest.AllowAutoRedirect = false;
            httpRequest.Accept = "*/*";
            // A container must be set for response.Cookies to be filled. A fresh one keeps old
            // session cookies out of the login request.
            httpRequest.CookieContainer = new CookieContainer();

            string usuario;
            string senha = null;
            ObterUsuarioSenha(out usuario, out senha);

            using (var streamWriter = new StreamWriter(httpRequest.GetRequestStream()))
            {
                // The form body is usuario=...&senha=..., with the two values inserted as they
                // are.
                var formContent = string.Format("usuario={0}&senha={1}", usuario, senha);
                streamWriter.Write(formContent);
            }

            // Closed when read, so the login does not keep one of the host's connections.
            using (var response = httpRequest.GetResponse() as HttpWebResponse)
            if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Found)
            {
                // The container is replaced only on an OK or Found reply. Error statuses make
                // GetResponse throw, and the exception propagates to the caller with the previous
                // session left in place.
                cookieContainer = new CookieContainer();

                foreach (Cookie cookie in response.Cookies)
                    cookieContainer.Add(cookie);
            }
        }

        /// <summary>
        /// The decrypted token holds the user and password separated by ':', so "u:s" gives usuario
        /// "u" and senha "s". A token without ':' makes dadosToken[1] throw, and anything after a
        /// second ':' is ignored.
        /// </summary>
        private void ObterUsuarioSenha(out string usuario, out string senha)
        {
            var tokenCriptografado = "";

            // The development environment reads its own token setting.
            if (ambiente.EhAmbienteDesenvolvimento)
                tokenCriptografado = ConfigurationManager.AppSettings["UriGalnovanTokenH"];
            else
                tokenCriptografado = ConfigurationManager.AppSettings["UriGalnovanToken"];

            var token = CriptografiaProvider.Descriptografar(tokenCriptografado, Salt);

            var dadosToken = token.Split(':');

            usuario = dadosToken[0];
            senha = dadosToken[1];
        }
    }
}

/*
 * Sends CurlWebRequest POSTs through libcurl to a local HttpListener, which answers one request
 * per test on a background task. SetUp finds a free loopback port and starts the listener on the
 * root of a SOAP-style URL, and TearDown closes it. Each test calls Responder before it sends.
 * GetResponse blocks until the server replies, so a responder started after the request would
 * never be reached.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Belririx.CURL;
using NUnit.Framework;

namespace Belririx.Base.Tests
{
    /// <summary>CurlWebRequest (Belririx.CURL, through libcurl) against an HttpListener on 127.0.0.1.</summary>
    public class CurlWebRequestTests
    {
        private HttpListener servidor;
        private string url;

        [SetUp]
        public void IniciarServidor()
        {
            // Port 0 lets the OS pick a free port. The listener is stopped straight away so that
            // HttpListener can bind the same port.
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            url = $"http://127.0.0.1:{((IPEndPoint)livre.LocalEndpoint).Port}/ws/NFeAutorizacao4.asmx";
            livre.Stop();
            servidor = new HttpListener();
            servidor.Prefixes.Add(url.Substring(0, url.IndexOf("/ws/", StringComparison.Ordinal) + 1));
            servidor.Start();
        }

        [TearDown]
        public void PararServidor()
        {
            servidor.Close();
        }

        /// <summary>Answers one request with the given status and body; gives back what it received.</summary>
        private Task<string> Responder(int status, string resposta)
        {
            return Task.Run(() =>
            {
                // GetContext blocks until a request arrives. That is why the task must be running
                // before the test thread sends and then waits in GetResponse.
                var contexto = servidor.GetContext();
                // Joins the method, the SOAPAction header and the body with spaces, in the form
                // the first test compares against.
                var recebido = contexto.Request.HttpMethod + " " + contexto.Request.Headers["SOAPAction"] + " " +
                               new StreamReader(contexto.Request.InputStream).ReadToEnd();
                var bytes = Encoding.UTF8.GetBytes(resposta);
                contexto.Response.StatusCode = status;
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                contexto.Response.Close();
                return recebido;
            });
        }

        private CurlWebRequest Requisicao(string corpo)
        {
            var requisicao = new CurlWebRequest(new Uri(url)) { Method = "POST", ContentType = "application/soap+xml; charset=utf-8" };
            requisicao.Headers["SOAPAction"] = "nfeAutorizacaoLote";
            var bytes = Encoding.UTF8.GetBytes(corpo);
            requisicao.GetRequestStream().Write(bytes, 0, bytes.Length);
            return requisicao;
        }

        [Test]
        public void Post_EnviaCorpoECabecalhoERecebeAResposta()
        {
            var servido = Responder(200, "<retEnviNFe><cStat>104</cStat></retEnviNFe>");

            var resposta = (CurlWebResponse)Requisicao("<enviNFe>ção</enviNFe>").GetResponse();

            // Result waits for the listener task. The ç checks that the UTF-8 body arrived intact.
            Assert.AreEqual("POST nfeAutorizacaoLote <enviNFe>ção</enviNFe>", servido.Result);
            Assert.AreEqual(HttpStatusCode.OK, resposta.StatusCode);
            Assert.AreEqual("<retEnviNFe><cStat>104</cStat></retEnviNFe>", new StreamReader(resposta.GetResponseStream()).ReadToEnd());
        }

        [Test]
        public void RespostaDeErro_LancaWebExceptionComOCorpoRecebido()
        {
            var servido = Responder(500, "<soap:Fault/>");

            var erro = Assert.Throws<WebException>(() => Requisicao("<enviNFe/>").GetResponse());

            // Waiting lets the listener task finish its reply before TearDown closes the server.
            servido.Wait();
            Assert.AreEqual(WebExceptionStatus.ProtocolError, erro.Status);
            // A 500 still carries its body, which is readable through the exception's Response.
            Assert.AreEqual("<soap:Fault/>", new StreamReader(erro.Response.GetResponseStream()).ReadToEnd());
        }
    }
}

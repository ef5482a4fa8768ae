/*
 * Exercises ComunicadorWebService against a local HttpListener that plays the SEFAZ web service
 * for a single request. Each test picks a free port and starts the listener, and a background task
 * waits for the call and records the request body. The test then makes the synchronous
 * consultation and checks both what was sent and what was read back. Failures are split into those
 * before anything reached the server and those after, and each kind raises a different exception
 * type.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Belririx.Certificado.Dominio.ObjetosDeValor;
using NotaConsumidor.Tests.Sefaz;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.Erros;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum;
using NUnit.Framework;

namespace NotaConsumidor.Tests
{
    public interface IRetornoConsultaTeste
    {
        string cStat { get; set; }
    }

    /// <summary>
    /// The root name and namespace match the retConsSitNFe element inside the stubbed SOAP body,
    /// which lets the response deserialize into this class when the call is typed with
    /// IRetornoConsultaTeste.
    /// </summary>
    [XmlRoot("retConsSitNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class RetornoConsultaTeste : IRetornoConsultaTeste
    {
        public string cStat { get; set; }
    }

    public class ComunicadorWebServiceTests
    {
        /// <summary>
        /// Created once for the fixture, because generating an RSA key pair for every test would be
        /// slow.
        /// </summary>
        private static Certificado certificado;

        [OneTimeSetUp]
        public void CriarCertificadoA1()
        {
            certificado = AmbienteSefaz.CriarCertificadoA1();
        }

        private static int PortaLivre() => AmbienteSefaz.PortaLivre();

        private static InfConsultaWs<string, IRetornoConsultaTeste> Consultar(int porta)
        {
            var xml = new XmlDocument();
            xml.LoadXml("<consSitNFe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><tpAmb>2</tpAmb><xServ>CONSULTAR</xServ><chNFe>35240312345678000195650010000001231123456781</chNFe></consSitNFe>");
            var configuracao = new InfConfiguracaoWs(TipoWebService.ConsultaSituacaoNFCe, "http://127.0.0.1:" + porta + "/NFeConsultaProtocolo4", certificado, "4.00", 35, true, VersaoNFe.Versao4);
            return new ComunicadorWebService().EfetuarChamada<string, IRetornoConsultaTeste>(configuracao, "consulta", xml);
        }

        /// <summary>Answers one request with the given status, content type and body; returns the request body.</summary>
        private static Task<string> Responder(HttpListener servidor, int status, string tipo, string corpo)
        {
            // GetContext blocks until a request arrives, so it runs on a worker thread while the
            // test thread makes the synchronous call; reading the task's Result afterwards waits
            // for the request to finish.
            return Task.Run(() =>
            {
                var contexto = servidor.GetContext();
                string recebido;
                using (var leitor = new StreamReader(contexto.Request.InputStream))
                    recebido = leitor.ReadToEnd();
                var bytes = Encoding.UTF8.GetBytes(corpo);
                contexto.Response.StatusCode = status;
                contexto.Response.ContentType = tipo;
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                contexto.Response.Close();
                return recebido;
            });
        }

        private static HttpListener Servidor(int porta)
        {
            var servidor = new HttpListener();
            servidor.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            servidor.Start();
            return servidor;
        }

        [Test]
        public void Consulta_EnviaNfeDadosMsgSoap12_ELeORetornoComoAClasseDaInterface()
        {
            var porta = PortaLivre();
            using (var servidor = Servidor(porta))
            {
                // The reply is a SOAP 1.2 envelope whose nfeResultMsg wraps retConsSitNFe with
                // cStat 217.
                var recebido = Responder(servidor, 200, "application/soap+xml; charset=utf-8",
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap12:Envelope xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body>" +
                    "<nfeResultMsg xmlns=\"http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4\"><retConsSitNFe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><cStat>217</cStat></retConsSitNFe></nfeResultMsg>" +
                    "</soap12:Body></soap12:Envelope>");

                var resultado = Consultar(porta);

                // The request body has to carry the query inside nfeDadosMsg under the service's
                // WSDL namespace, together with the original key.
                StringAssert.Contains("nfeDadosMsg xmlns=\"http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4\"", recebido.Result);
                StringAssert.Contains("<chNFe>35240312345678000195650010000001231123456781</chNFe>", recebido.Result);
                Assert.IsInstanceOf<RetornoConsultaTeste>(resultado.ObjetoRetornado);
                Assert.AreEqual("217", resultado.ObjetoRetornado.cStat);
                Assert.AreEqual("retConsSitNFe", resultado.XmlRetornado.DocumentElement.LocalName);
            }
        }

        [Test]
        public void SefazInalcancavel_ErroAntesDoEnvio_LiberaONumero()
        {
            // No listener is started on the free port, so the connection fails before any request
            // is sent.
            var erro = Assert.Throws(Is.InstanceOf<NotaDoConsumidorException>(), () => Consultar(PortaLivre()));

            // Any NotaDoConsumidorException passes here except the after-communication subtype,
            // which is reserved for failures once the request was delivered.
            Assert.IsNotInstanceOf<ErroAposComunicacaoSefazException>(erro);
        }

        [Test]
        public void FalhaDepoisDoEnvio_ErroAposComunicacao_MantemONumero()
        {
            var porta = PortaLivre();
            using (var servidor = Servidor(porta))
            {
                // An HTTP 500 with a plain-text body means the request reached the server but no
                // usable reply came back.
                var recebido = Responder(servidor, 500, "text/plain", "erro interno");

                Assert.Throws<ErroAposComunicacaoSefazException>(() => Consultar(porta));
                // Confirms the request really arrived, so the after-communication exception
                // matches what happened.
                StringAssert.Contains("consSitNFe", recebido.Result);
            }
        }
    }
}

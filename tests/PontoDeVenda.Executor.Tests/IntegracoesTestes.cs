using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using PontoDeVenda.Dominio.Criptografia;

namespace PontoDeVenda.Executor.Tests
{
    /// <summary>
    /// The executor started as ExecutorEmExecucaoTestes starts it, with the Galnovan stand-in (also the banner and
    /// purchase server) on a free port of 127.0.0.1, its user's login token, and the Galnovan job every 2 s; the
    /// company registered through its route. What PontoDeVenda.IntegracaoGalnovan does against the stand-in is in PontoDeVenda.Integracao.Tests.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class IntegracoesTestes
    {
        private readonly ExecutorEmExecucaoTestes executor = new ExecutorEmExecucaoTestes();
        private readonly string pasta = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Replaced each time IniciarStandIn runs. Parar kills whichever process is current.
        /// </summary>
        private Process standIn;
        private int porta;

        [OneTimeSetUp]
        public void Iniciar()
        {
            var ouvinte = new TcpListener(System.Net.IPAddress.Loopback, 0);
            ouvinte.Start();
            porta = ((System.Net.IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            IniciarStandIn();

            // The executor's App.config as this run's: the stand-in's port, its token, a short sync interval.
            var appConfig = Path.Combine(pasta, "Executor.App.config");
            // The original text is kept so the finally block can restore the file even if startup
            // throws.
            var original = File.ReadAllText(appConfig);
            // Each Replace works only if the file holds exactly these texts. If it does not, the
            // executor starts with the unchanged value.
            File.WriteAllText(appConfig, original.Replace("127.0.0.1:18019", "127.0.0.1:" + porta)
                .Replace("TOKEN_GALNOVAN_PLACEHOLDER", CriptografiaProvider.Criptografar("pdv:pdv", "PdvGratuito"))
                .Replace("key=\"TempoEntreSincronizacoes\" value=\"180\"", "key=\"TempoEntreSincronizacoes\" value=\"2\""));
            try
            {
                executor.IniciarExecutor();
            }
            finally
            {
                // The rewritten values stay on disk only while IniciarExecutor runs.
                File.WriteAllText(appConfig, original);
            }

            var empresa = new
            {
                razaoSocial = "Loja Teste", cnpj = "11.222.333/0001-81", inscricaoEstadual = "1234567890", codigoRegimeTributario = 1, segmento = 1,
                nome = "Ana", email = "ana@loja.test", telefone = "4133334444", celular = "41999998888", nomeContabilidade = "Contab",
                emailContabilidade = "c@contab.test", telefoneContabilidade = "4133335555",
                endereco = new { cep = 80000000, logradouro = "Rua A", numero = "10", bairro = "Centro", codigoMunicipio = 4106902, codigoEstado = 41 }
            };
            // The company is registered once, and both tests use it with CNPJ 11222333000181.
            ExecutorEmExecucaoTestes.Dados(Postar("empresa", JsonConvert.SerializeObject(empresa)));
        }

        [OneTimeTearDown]
        public void Parar()
        {
            executor.PararExecutor();
            if (standIn != null && !standIn.HasExited)
                standIn.Kill();
        }

        [Test]
        public void Sincronizacao_recusada_mantem_o_bloqueio_e_com_data_guardada_envia_metricas_e_fases()
        {
            Thread.Sleep(5000);
            Assert.That(Recebidos(), Is.Empty);
            Assert.AreEqual(true, (bool)executor.Obter("unidades-medida")["exibirBloqueioAviso"]);

            // The block date stored by this test's own SQL, with the configuration and certificate the first phase sends.
            var certificado = new MemoryStream();
            // The certificate is stored gzipped. The assertion further down expects the first
            // phase to send its uncompressed bytes in Base64.
            using (var gzip = new GZipStream(certificado, CompressionMode.Compress))
                gzip.Write(new byte[] { 1, 2, 3 }, 0, 3);
            // LAST_INSERT_ID ties the certificate to the ARQUIVO row just inserted. The block date
            // 30 days ahead is what diasRestantes later reports as 30.
            ExecutorEmExecucaoTestes.Sql(executor.conexao, "UPDATE EMPRESA SET DATA_BLOQUEIO = @data, ONBOARDING_COMPLETO = 1; " +
                "INSERT INTO CONFIGURACAO (SERIE, PROXIMO_NUMERO, ID_CSC, CSC, TIPO_AMBIENTE) VALUES (1, 1, '1', 'CSC', 2); " +
                "INSERT INTO ARQUIVO (CONTEUDO) VALUES (@arquivo); " +
                "INSERT INTO CERTIFICADO (ATIVO, ARQUIVO_ID, SENHA, DATA_EXPIRACAO) VALUES (1, LAST_INSERT_ID(), 'cifrada', @data)",
                new MySqlParameter("@data", DateTime.Today.AddDays(30)), new MySqlParameter("@arquivo", certificado.ToArray()));

            var limite = DateTime.Now.AddSeconds(40);
            while (!Recebidos().Any(r => ((string)r["Caminho"]).EndsWith("transacao/criar")) && DateTime.Now < limite)
                Thread.Sleep(1000);

            var recebidos = Recebidos();
            Assert.That(recebidos.Any(r => (string)r["Caminho"] == "apigateway/integracoes/v1/metricas/criar"));
            var empresa = recebidos.Single(r => ((string)r["Caminho"]).EndsWith("empresa/criar"))["Corpo"];
            Assert.AreEqual(11222333000181, (long)empresa["Cnpj"]);
            Assert.AreEqual("AQID", (string)empresa["ArquivoCertificadoBase64"]);
            // Passing the received list as the failure message shows what did arrive.
            Assert.That(recebidos.Any(r => ((string)r["Caminho"]).EndsWith("transacao/criar")), recebidos.ToString());
            using (var conexao = new MySqlConnection(executor.conexao))
            {
                conexao.Open();
                // Once the phases are done, the database must mark the company as integrated.
                Assert.AreEqual(true, Convert.ToBoolean(new MySqlCommand("SELECT INTEGRADA FROM EMPRESA", conexao).ExecuteScalar()));
            }
            Assert.AreEqual(30, (int)executor.Obter("unidades-medida")["diasRestantes"]);
        }

        [Test]
        public void Marketing_feedback_e_propaganda_do_servidor_ou_a_local_com_o_servidor_fora()
        {
            ExecutorEmExecucaoTestes.Dados(Postar("marketing/efetuada-venda-teste", ""));
            ExecutorEmExecucaoTestes.Dados(Postar("feedback", "{\"mensagem\":\"Gostei\"}"));
            var compra = (string)ExecutorEmExecucaoTestes.Dados(executor.Obter("propaganda/compra"))["url"];
            StringAssert.StartsWith("http://127.0.0.1:" + porta + "/comercial/", compra);
            StringAssert.Contains("cnpj=11222333000181", compra);

            standIn.Kill();
            standIn.WaitForExit();
            var local = executor.cliente.GetAsync("propaganda").Result;
            IniciarStandIn();
            var banner = executor.cliente.GetAsync("propaganda").Result;

            Assert.AreEqual("image/jpeg", local.Content.Headers.ContentType.MediaType);
            Assert.AreEqual("image/svg+xml", banner.Content.Headers.ContentType.MediaType);
            StringAssert.Contains("Banner de teste", banner.Content.ReadAsStringAsync().Result);
        }

        private void IniciarStandIn()
        {
            standIn = Process.Start(new ProcessStartInfo("mono", Path.Combine(pasta, "GalnovanStub.exe") + " " + porta)
            {
                UseShellExecute = false, RedirectStandardOutput = true
            });
            standIn.StandardOutput.ReadLine();
        }

        private JObject Postar(string rota, string json)
        {
            var resposta = executor.cliente.PostAsync(rota, new StringContent(json, Encoding.UTF8, "application/json")).Result;
            return JObject.Parse(resposta.Content.ReadAsStringAsync().Result);
        }

        private JArray Recebidos()
        {
            using (var cliente = new HttpClient())
                return JArray.Parse(cliente.GetStringAsync("http://127.0.0.1:" + porta + "/recebidos").Result);
        }
    }
}

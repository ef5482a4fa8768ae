/*
 * Starts the executor as a separate mono process against a freshly created test database, then
 * checks its HTTP routes and the JSON replies that carry "sucesso", "dados" and "erros". Setup
 * runs in a fixed order: create the database, pick a loopback port, rewrite the executor's config
 * with that address, start the process, and poll "inicializou" until it answers OK. The process's
 * standard output and error go into one buffer, which appears in the failure message if startup
 * fails. Teardown sends SIGTERM and forcibly kills the process after 20 seconds. Sql writes rows
 * straight into the database, so a test can change what the executor sees between two requests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using Varejo.Testes;

namespace PontoDeVenda.Executor.Tests
{
    /// <summary>
    /// The executor started as the README starts it (mono PontoDeVenda.Executor.exe) from this folder, on a free
    /// port of 127.0.0.1, against the database "teste_&lt;name&gt;" of the MariaDB of scripts/mariadb-setup.sh
    /// (Varejo.Config from VAREJO_CONFIG, default /tmp/varejo-mariadb/Varejo.Config), made afresh.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class ExecutorEmExecucaoTestes
    {
        /// <summary>
        /// Both output handlers append here from reader threads, so each append locks it. It keeps
        /// growing across restarts, because IniciarProcesso can run again on the same fixture.
        /// </summary>
        private readonly StringBuilder saida = new StringBuilder();
        private Process executor;
        /// <summary>
        /// IniciarProcesso replaces this on every start, with the base address set to the current
        /// endereco.
        /// </summary>
        internal HttpClient cliente;
        internal string conexao;
        private string endereco;

        [OneTimeSetUp]
        public void IniciarExecutor()
        {
            var pasta = AppDomain.CurrentDomain.BaseDirectory;
            // The database is created once for the whole fixture, so rows written by one test stay
            // visible to the tests that follow.
            conexao = BancoDeTeste.Criar();

            // The trailing "/" is needed so that relative routes such as "sistema/versao" resolve
            // under this base address in HttpClient.
            endereco = "http://127.0.0.1:" + PortaLivre() + "/";
            var appConfig = File.ReadAllText(Path.Combine(pasta, "Executor.App.config"));
            File.WriteAllText(Path.Combine(pasta, "PontoDeVenda.Executor.exe.config"),
                Regex.Replace(appConfig, "key=\"UriNancy\" value=\"[^\"]*\"", "key=\"UriNancy\" value=\"" + endereco + "\""));
            IniciarProcesso();
        }

        /// <summary>
        /// Starts the executor's process on the database and address set up above, and waits until it answers.
        /// </summary>
        internal void IniciarProcesso()
        {
            var pasta = AppDomain.CurrentDomain.BaseDirectory;
            // UseShellExecute must be false for the output redirection to work.
            var inicio = new ProcessStartInfo("mono", "PontoDeVenda.Executor.exe")
            {
                WorkingDirectory = pasta,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Asks Mono to map file paths regardless of letter case and separators.
            inicio.EnvironmentVariables["MONO_IOMAP"] = "all";
            executor = Process.Start(inicio);
            // Handlers are attached before BeginOutputReadLine so no early lines are missed. At
            // end of stream e.Data is null, which adds an empty line.
            executor.OutputDataReceived += (s, e) => { lock (saida) saida.AppendLine(e.Data); };
            executor.ErrorDataReceived += (s, e) => { lock (saida) saida.AppendLine(e.Data); };
            executor.BeginOutputReadLine();
            executor.BeginErrorReadLine();

            cliente = new HttpClient { BaseAddress = new Uri(endereco), Timeout = TimeSpan.FromMinutes(2) };
            // Respondeu returns false while the port still refuses connections. The loop checks
            // every 500 ms and fails as soon as the process exits or two minutes pass.
            var limite = DateTime.Now.AddMinutes(2);
            while (!Respondeu("inicializou"))
            {
                if (executor.HasExited || DateTime.Now > limite)
                    Assert.Fail("O executor não respondeu em " + endereco + ":\n" + saida);
                Thread.Sleep(500);
            }
        }

        [OneTimeTearDown]
        public void PararExecutor()
        {
            cliente?.Dispose();
            // Nothing is left to stop if startup never launched the process or it has already
            // ended.
            if (executor == null || executor.HasExited)
                return;
            // SIGTERM gives the executor a chance to shut down in an orderly way; Kill is used
            // only if it is still running after 20 seconds.
            Process.Start("kill", "-TERM " + executor.Id).WaitForExit();
            if (!executor.WaitForExit(20000))
                executor.Kill();
        }

        [Test]
        public void Inicializa_e_responde_a_versao()
        {
            Assert.AreEqual(true, (bool)Dados(Obter("inicializou")));
            Assert.AreEqual("1.0.0.0", (string)Dados(Obter("sistema/versao")));
        }

        [Test]
        public void Calculadora_converte_o_percentual_em_reais()
        {
            var resposta = Obter("calculadora/percentualEmReais?Valor=30&Percentual=10");

            // 10 percent of 30 is 3.00.
            Assert.AreEqual(3.00m, (decimal)Dados(resposta)["valor"]);
        }

        [Test]
        public void Rota_validada_responde_os_erros_de_validacao()
        {
            // Called without a page parameter, so validation rejects the request.
            var resposta = Obter("consumidores");

            Assert.AreEqual(false, (bool)resposta["sucesso"]);
            StringAssert.Contains("É obrigatório informar uma página.", resposta["erros"].ToString());
        }

        [Test]
        public void Cadastros_ficam_bloqueados_ate_haver_data_de_bloqueio_guardada()
        {
            // EMPRESA is still empty at this point, so the route answers blocked and asks for the
            // warning to be shown.
            var semDados = Obter("unidades-medida");
            Assert.AreEqual(false, (bool)semDados["sucesso"]);
            Assert.AreEqual(true, (bool)semDados["exibirBloqueioAviso"]);

            // The lock date is today plus 30 days, which the route reports as diasRestantes 30.
            // The row stays in the database for the rest of the fixture.
            Sql(conexao, "INSERT INTO EMPRESA (CNPJ, RAZAO_SOCIAL, CODIGO_REGIME_TRIBUTARIO, SEGMENTO, INTEGRADA, DATA_BLOQUEIO, ONBOARDING_COMPLETO) " +
                "VALUES (11222333000181, 'Loja Teste', 1, 1, 0, @data, 1)", new MySqlParameter("@data", DateTime.Today.AddDays(30)));
            var comDados = Obter("unidades-medida");

            Assert.AreEqual(true, (bool)comDados["sucesso"]);
            Assert.AreEqual(30, (int)comDados["diasRestantes"]);
        }

        [Test]
        public void Erro_do_dominio_responde_falha_com_a_mensagem_do_erro()
        {
            // A "logo" field named logo.txt whose bytes are the ASCII text "texto", which is not
            // an image.
            var formulario = new MultipartFormDataContent { { new ByteArrayContent(Encoding.ASCII.GetBytes("texto")), "logo", "logo.txt" } };
            // PostAsync is used and the body is read whatever the status code, because
            // GetStringAsync would throw on a non-success status.
            var resposta = JObject.Parse(cliente.PostAsync("empresa/logo", formulario).Result.Content.ReadAsStringAsync().Result);

            Assert.AreEqual(false, (bool)resposta["sucesso"]);
            StringAssert.Contains("não possui um formato de imagem suportado", (string)resposta["erros"][0]["mensagem"]);
        }

        private bool Respondeu(string rota)
        {
            try
            {
                // .Result wraps connection failures in AggregateException. Any status other than
                // OK also counts as not ready.
                return cliente.GetAsync(rota).Result.StatusCode == HttpStatusCode.OK;
            }
            catch (AggregateException)
            {
                return false;
            }
        }

        internal JObject Obter(string rota)
        {
            // GetStringAsync throws on a non-success status, so Obter suits only routes that
            // answer 2xx.
            return JObject.Parse(cliente.GetStringAsync(rota).Result);
        }

        internal static JToken Dados(JObject resposta)
        {
            // The whole response is used as the assertion message, so its errors show up when a
            // test fails.
            Assert.AreEqual(true, (bool)resposta["sucesso"], resposta.ToString());
            return resposta["dados"];
        }

        private static int PortaLivre()
        {
            // Port 0 lets the operating system choose a free port. The listener is stopped at once
            // so the executor can bind that port.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return porta;
        }

        internal static void Sql(string connectionString, string sql, params MySqlParameter[] parametros)
        {
            // Pooling is turned off, so no pooled connection stays open to the test database after
            // the using block ends.
            using (var conexaoMySql = new MySqlConnection(new MySqlConnectionStringBuilder(connectionString) { Pooling = false }.ConnectionString))
            {
                conexaoMySql.Open();
                var comando = new MySqlCommand(sql, conexaoMySql);
                comando.Parameters.AddRange(parametros);
                comando.ExecuteNonQuery();
            }
        }
    }
}

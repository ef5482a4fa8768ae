using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Belririx.Core.Dominio.Servicos.Xml;
using Belririx.NHibernate;
using Belririx.Repositorios;
using MySql.Data.MySqlClient;
using Nancy.TinyIoc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using PontoDeVenda.Dominio;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.Certificados;
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.Consumidores;
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using PontoDeVenda.Dominio.Criptografia;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Estatisticas;
using PontoDeVenda.Dominio.Localizacao;
using PontoDeVenda.Dominio.Produtos;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.UnidadesMedida;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Mapeamentos;
using PontoDeVenda.Dominio.Vendedores;
using PontoDeVenda.IntegracaoGalnovan;
using PontoDeVenda.IntegracaoGalnovan.Envio;
using PontoDeVenda.IntegracaoGalnovan.Executor;
using PontoDeVenda.IntegracaoGalnovan.Repositorios;
using PontoDeVenda.Setup.Banco;
using PontoDeVenda.Setup.InstaladoresExternos;
using Varejo.BancoDados.Setup;
using Varejo.BancoDados.Setup.Mapeamentos;
using Varejo.Core.Ambiente;
using Varejo.Core.IoC;
using Varejo.Horario;
using Varejo.Nancy.TinyIoC;
using Varejo.Testes;

namespace PontoDeVenda.Integracao.Tests
{
    /// <summary>
    /// PontoDeVenda.IntegracaoGalnovan against the Galnovan stand-in (stubs/GalnovanStub, started on a free 127.0.0.1 port) and
    /// Varejo.Horario against the NTP stand-in (127.0.0.1:123), on the MariaDB of scripts/mariadb-setup.sh
    /// (database "teste_&lt;name&gt;" made afresh from the executor's scripts). The services come from
    /// the installers, as the executor builds them.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class IntegracaoGalnovanTestes
    {
        /// <summary>
        /// The user:password pair sent in the token; CriarContainer always encrypts this value into
        /// UriGalnovanToken, while the stub is told which pair to accept, so a test can make the
        /// two differ.
        /// </summary>
        private const string UsuarioSenha = "pdv:pdv";
        /// <summary>
        /// The company's CNPJ, written in setup and expected back in the statistics JSON and as the
        /// argument of ObterDadosBloqueio.
        /// </summary>
        private const long Cnpj = 11222333000181;

        /// <summary>
        /// Gives InicializadorNHibernate one type, VendaMap, to locate the mapping assembly whose
        /// maps are loaded.
        /// </summary>
        private class AssembliesMapeamentoDominio : AssembliesMapeamentoBase
        {
            public override Type[] UmTipoPorAssemblyMapeamento => new[] { typeof(VendaMap) };
        }

        /// <summary>
        /// Registered after the installers, so IAmbienteExecucao reports a non-development
        /// environment; the block-date test also hands it to ComunicadorHttp.
        /// </summary>
        private class AmbienteProducao : IAmbienteExecucao
        {
            public bool EhAmbienteDesenvolvimento => false;
        }

        /// <summary>
        /// Opens the unit of work that each Executar call runs in; repositorio is used only inside
        /// those calls.
        /// </summary>
        private readonly IUnitOfWorkFactory fabrica = new UnitOfWorkFactory();
        private readonly IRepositorio repositorio = new Belririx.NHibernate.Repositorios.Repositorio();
        /// <summary>
        /// Set once by BancoDeTeste.Criar; ExecutarSql uses it for raw statements outside
        /// NHibernate.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// The process a test started, either GalnovanStub or NtpStub; null when none was started.
        /// </summary>
        private Process standIn;
        /// <summary>
        /// Port chosen by the latest CriarContainer; the stub, the test listeners and Recebidos all
        /// use it.
        /// </summary>
        private int porta;

        [OneTimeSetUp]
        public void CriarBanco()
        {
            // Creates the database and returns its connection string; the executor's scripts are
            // deployed before NHibernate is initialized over the maps.
            connectionString = BancoDeTeste.Criar();
            ExecutorDbDeployPontoDeVenda.Executar();
            InicializadorNHibernate.Inicializar(new AssembliesMapeamentoDominio());
        }

        [SetUp]
        public void CadastrarDados()
        {
            // One raw command clears the tables, deleting items before the sales they belong to,
            // so each test starts from the rows below whatever an earlier test changed (Integrada
            // flags, ATIVO, block data).
            ExecutarSql(connectionString, "DELETE FROM ITEM; DELETE FROM VENDA; DELETE FROM PRODUTO; DELETE FROM CONSUMIDOR; DELETE FROM TRANSACAO_VAREJO; " +
                "DELETE FROM VENDEDOR; DELETE FROM UNIDADE_MEDIDA; DELETE FROM CERTIFICADO; DELETE FROM ARQUIVO; DELETE FROM CONFIGURACAO; DELETE FROM EMPRESA");
            // The same compressor packs the certificate bytes and each sale's XML into Arquivo
            // rows; the company send is later expected to carry the uncompressed bytes 1,2,3.
            var compactador = new CompactadorDescompactador();
            Executar(() =>
            {
                // Country 1058 and municipality 3550308 are read from data the deploy put in, not
                // created here.
                var pais = repositorio.BuscarUm<Pais>(p => p.Codigo == 1058);
                var municipio = repositorio.BuscarUm<Municipio>(m => m.Codigo == 3550308);
                repositorio.SalvarOuAtualizar(new Empresa
                {
                    Cnpj = Cnpj, RazaoSocial = "Loja Teste", CodigoRegimeTributario = CodigoRegimeTributario.SimplesNacional,
                    Segmento = Segmentos.AlimentosBebidasTabacaria, Contato = new ContatoEmpresa { Nome = "Ana", Email = "ana@loja.test" },
                    Endereco = new EnderecoEmpresa { Logradouro = "Rua A", Numero = "1", Cep = 1001000, Estado = Estado.SP, Municipio = municipio, Pais = pais },
                    DadosContabilidade = new DadosContabilidade { Nome = "Contabil" }
                });
                // The single configuration row; the NTP test later reads
                // OffsetMilisegundosEmRelacaoBrasilia from it with Single().
                repositorio.SalvarOuAtualizar(new Configuracao(1, 10, "1", "CSC-TESTE", AmbienteEmissao.Producao, null));
                var arquivoCertificado = repositorio.SalvarOuAtualizar(new Arquivo(compactador.CompactarArquivo(new byte[] { 1, 2, 3 })));
                // Active certificate on the stored file, valid for one year from today; one test
                // turns ATIVO off with SQL after this.
                repositorio.SalvarOuAtualizar(new Certificado(arquivoCertificado.Id, "senha-cifrada", DateTime.Today.AddYears(1)));

                repositorio.SalvarOuAtualizar(new Consumidor
                {
                    Nome = "Bruno", CpfCnpj = 12345678909, DataUltimaEdicao = DateTime.Now,
                    Endereco = new Endereco { Logradouro = "Rua B", Numero = "2", Municipio = municipio, Pais = pais }
                });
                // Each kind of entity the phases send has exactly one row, which the Single()
                // reads in the assertions rely on.
                var transacao = repositorio.SalvarOuAtualizar(new TransacaoVarejo
                {
                    Nome = "Venda", Abreviatura = "VENDA", CFOP = CFOP.VendaMercadoriaAdquiridaTerceiros,
                    Csosn = CsosnICMS.TributadaSimplesNacionalSemPermissaoCredito102
                });
                var unidade = repositorio.SalvarOuAtualizar(new UnidadeMedida { Descricao = "UN" });
                repositorio.SalvarOuAtualizar(new Produto("Produto 1") { Codigo = "1", NCM = "21069090", ValorUnitario = 10m, UnidadeMedida = unidade, TransacaoVarejo = transacao });
                var vendedor = repositorio.SalvarOuAtualizar(new Vendedor("Carla", 98765432100));

                // One sale issued in contingency (sent, with tpEmis 1) and one from 2018 (never sent).
                foreach (var dataFinalizacao in new[] { new DateTime(2024, 5, 2), new DateTime(2018, 12, 31) })
                {
                    // Stored XML says tpEmis 9; the sale test later expects tpEmis 1 in what is
                    // sent.
                    var xml = repositorio.SalvarOuAtualizar(new Arquivo(compactador.Compactar("<NFe><ide><tpEmis>9</tpEmis></ide></NFe>")));
                    // Both sales share status, note status and total; only DataFinalizacao
                    // differs.
                    var venda = new Venda(AmbienteEmissao.Producao)
                    {
                        Status = StatusVenda.Encerrada, StatusNFCe = StatusNotaConsumidor.EmitidaEmContingencia, DataFinalizacao = dataFinalizacao, ValorTotal = 10m
                    };
                    venda.Nota.IdArquivoAutorizacao = xml.Id;
                    venda.Nota.AtualizarProtocoloAutorizacao("135240000000001", "2024-05-02T10:00:00-03:00");
                    // One item of quantity 1 at 10, with the salesperson copied by value (id,
                    // name, CPF); the sale send must carry that CPF as VendedorCPF.
                    venda.Itens.Add(new Item(venda, new CompProduto { Codigo = "1", Descricao = "Produto 1", ValorUnitario = 10m }, 1m, null,
                        new CompVendedor { Id = vendedor.Id, Nome = vendedor.Nome, Cpf = vendedor.Cpf }));
                    repositorio.SalvarOuAtualizar(venda);
                }
                // The result is discarded; 0 is returned only because Executar<T> takes a Func<T>.
                return 0;
            });
        }

        [TearDown]
        public void PararStandIn()
        {
            // HasExited is checked because one test kills the process itself, and standIn stays
            // null when a test starts none.
            if (standIn != null && !standIn.HasExited)
                standIn.Kill();
            standIn = null;
            // Closes the sessions the test's units of work opened, so none carries over to the
            // next test.
            NHibernateSessionFactory.CloseAllSessions();
        }

        [Test]
        public void ConsultaDeBloqueioRecusadaNaoGravaDadosDeBloqueio()
        {
            var container = IniciarGalnovan(UsuarioSenha);

            container.Resolver<IExecutorIntegracaoGalnovan>().ConsultarBloqueio();

            // No block data is stored from the refused query, and the stub records nothing.
            Assert.That(Executar(() => repositorio.ObterTodos<Empresa>().Single().DadosBloqueio), Is.Null);
            Assert.That(Recebidos(), Is.Empty);
        }

        [Test]
        public void ComDataDeBloqueioGravadaPeloTesteEnviaMetricasEAsTresFases()
        {
            var container = IniciarGalnovan(UsuarioSenha);
            var repositorioIntegracao = container.Resolver<IRepositorioEntidadeIntegracaoGalnovan>();
            // Block data is written through the integration's own repository, 30 days ahead,
            // before any run.
            Executar(() => { repositorioIntegracao.SalvarDadosBloqueio(true, DateTime.Today.AddDays(30)); return 0; });
            var executor = container.Resolver<IExecutorIntegracaoGalnovan>();

            // The refused query leaves the stored date; then one phase per run, as the executor's job does.
            executor.ConsultarBloqueio();
            executor.AtualizarMetricas();
            // Four runs for three phases; the exact expected list below has one post per entity,
            // so no run resends what an earlier one marked.
            for (var i = 0; i < 4; i++)
                executor.Executar();

            Assert.That(Executar(() => repositorio.ObterTodos<Empresa>().Single().DadosBloqueio.DataBloqueio), Is.EqualTo(DateTime.Today.AddDays(30)));
            var recebidos = Recebidos();
            // Each Caminho is split on '/' and part 3 taken: "/x/y/empresa" gives "", "x", "y",
            // "empresa". The order must match exactly, with metrics first and the sale last.
            Assert.That(recebidos.Select(r => (string)r["Caminho"]).Select(c => c.Split('/')[3]),
                Is.EqualTo(new[] { "metricas", "empresa", "participante", "produto", "transacao", "vendedor", "venda" }));
            // recebidos[1] is the company post; it carries the certificate file as Base64 of the
            // uncompressed bytes 1,2,3.
            Assert.That((string)recebidos[1]["Corpo"]["ArquivoCertificadoBase64"], Is.EqualTo(Convert.ToBase64String(new byte[] { 1, 2, 3 })));
            // The password sent is "senha-da-instalacao", not the "senha-cifrada" stored in the
            // certificate row.
            Assert.That((string)recebidos[1]["Corpo"]["Senha"], Is.EqualTo("senha-da-instalacao"));
            // recebidos[6] is the sale post; its XML holds tpEmis 1 although the stored file says
            // 9.
            Assert.That((string)recebidos[6]["Corpo"]["XML"], Does.Contain("<tpEmis>1</tpEmis>"));
            // The CPF comes from the CompVendedor copied into the item.
            Assert.That((long)recebidos[6]["Corpo"]["VendedorCPF"], Is.EqualTo(98765432100));
            Executar(() =>
            {
                // Every sent entity must be flagged Integrada in the database afterwards.
                Assert.That(repositorio.ObterTodos<Empresa>().Single().Integrada && repositorio.ObterTodos<Consumidor>().Single().Integrada
                    && repositorio.ObterTodos<Produto>().Single().Integrada && repositorio.ObterTodos<TransacaoVarejo>().Single().Integrada
                    && repositorio.ObterTodos<Vendedor>().Single().Integrada);
                // Ascending DataFinalizacao puts the 2018 sale first, so [false, true] means only
                // the 2024 sale was marked.
                Assert.That(repositorio.ObterTodos<Venda>().OrderBy(v => v.DataFinalizacao).Select(v => v.Integrada), Is.EqualTo(new[] { false, true }));
                return 0;
            });
        }

        [Test]
        public void LoginErradoNaoEnviaNemMarcaEntidades()
        {
            // The stub accepts "galnovan:outra" while the token holds "pdv:pdv", so the login
            // fails.
            var container = IniciarGalnovan("galnovan:outra");

            container.Resolver<IExecutorIntegracaoGalnovan>().AtualizarMetricas();
            container.Resolver<IExecutorIntegracaoGalnovan>().Executar();

            Assert.That(Recebidos(), Is.Empty);
            Assert.That(Executar(() => repositorio.ObterTodos<Empresa>().Single().Integrada), Is.False);
        }

        [Test]
        public void ServidorForaDoArMantemADataGravadaENaoMarcaNada()
        {
            var container = IniciarGalnovan(UsuarioSenha);
            // The stub is stopped after its port was written to the configuration, so the calls
            // below find nothing listening; WaitForExit ensures it is gone first.
            standIn.Kill();
            standIn.WaitForExit();
            var dataGravada = DateTime.Today.AddDays(5);
            // Stores a date five days ahead, with the block flag false, which the failed query
            // must leave as it is.
            Executar(() => { container.Resolver<IRepositorioEntidadeIntegracaoGalnovan>().SalvarDadosBloqueio(false, dataGravada); return 0; });

            container.Resolver<IExecutorIntegracaoGalnovan>().ConsultarBloqueio();
            container.Resolver<IExecutorIntegracaoGalnovan>().Executar();

            Assert.That(Executar(() => repositorio.ObterTodos<Empresa>().Single().DadosBloqueio.DataBloqueio), Is.EqualTo(dataGravada));
            Assert.That(Executar(() => repositorio.ObterTodos<Empresa>().Single().Integrada), Is.False);
        }

        [Test]
        public void PrimeiraFaseSemCertificadoAtivoNaoEnviaEContinuaNaPrimeiraFase()
        {
            // Raw SQL turns off every certificate before the container is built.
            ExecutarSql(connectionString, "UPDATE CERTIFICADO SET ATIVO = 0");
            var container = IniciarGalnovan(UsuarioSenha);

            // Two runs: with nothing sent and the consumer still not integrated, the second run is
            // still in the first phase.
            container.Resolver<IExecutorIntegracaoGalnovan>().Executar();
            container.Resolver<IExecutorIntegracaoGalnovan>().Executar();

            Assert.That(Recebidos(), Is.Empty);
            Assert.That(Executar(() => repositorio.ObterTodos<Consumidor>().Single().Integrada), Is.False);
        }

        [Test]
        public void DataDeBloqueioNoFormatoBrasileiroEhLidaDaResposta()
        {
            // A listener of this test answers the login and the block query; the answer is only read,
            // never stored.
            var container = CriarContainer();
            // Listens on the port CriarContainer just wrote to UriGalnovan, in place of the stub
            // process.
            var ouvinte = new HttpListener();
            ouvinte.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            ouvinte.Start();
            var atendimento = new Thread(() =>
            {
                // Serves exactly two requests: the login, answered with a session cookie, then the
                // block query, answered with a day-first date.
                for (var i = 0; i < 2; i++)
                {
                    var contexto = ouvinte.GetContext();
                    var corpo = "";
                    // A path ending in "Entrar" is the login request; every other path gets the
                    // JSON body.
                    if (contexto.Request.Url.AbsolutePath.EndsWith("Entrar"))
                        contexto.Response.AddHeader("Set-Cookie", "Sessao=1; Path=/");
                    else
                        corpo = "{\"DataBloqueio\":\"31/12/2099 13:45:00\",\"OnboardingCompleto\":true}";
                    var bytes = Encoding.UTF8.GetBytes(corpo);
                    contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    contexto.Response.Close();
                }
            });
            atendimento.Start();
            try
            {
                // Built directly over ComunicadorHttp instead of being resolved; only
                // IAmbienteExecucao comes from the container.
                var servicoEnvio = new ServicoEnvioDadosGalnovan(new ComunicadorHttp(container.Resolver<IAmbienteExecucao>()));

                var dados = servicoEnvio.ObterDadosBloqueio(Cnpj);

                // "31/12/2099 13:45:00" must be read day-first: day 31, month 12, 13:45.
                Assert.That(dados.DataBloqueio, Is.EqualTo(new DateTime(2099, 12, 31, 13, 45, 0)));
                Assert.That(dados.OnboardingCompleto, Is.True);
            }
            finally
            {
                // Waits at most 5 s for the serving thread before the listener is closed.
                atendimento.Join(5000);
                ouvinte.Close();
            }
        }

        [Test]
        public void EstatisticasDasNotasEmitidasChegamAoServicoDeRetaguarda()
        {
            var container = CriarContainer();
            string recebido = null;
            var ouvinte = new HttpListener();
            ouvinte.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            ouvinte.Start();
            var atendimento = new Thread(() =>
            {
                // Accepts one request and keeps its body as text for the assertions.
                var contexto = ouvinte.GetContext();
                recebido = new StreamReader(contexto.Request.InputStream).ReadToEnd();
                contexto.Response.Close();
            });
            atendimento.Start();
            try
            {
                // As the executor's statistics job does: collect, serialize, post to UrlWebServiceRetaguarda.
                var estatisticas = Executar(() => container.Resolver<IColetorEstatisticas>().ColetarEstatisticas());
                // Posts the serialized statistics to the listener's /estatisticas; the join waits
                // up to 5 s for the body to be read.
                container.Resolver<IEnviadorEstatiscas>().Enviar("http://127.0.0.1:" + porta + "/estatisticas", JsonConvert.SerializeObject(estatisticas));
                atendimento.Join(5000);
            }
            finally
            {
                ouvinte.Close();
            }

            // Both setup sales count: 2 sales of 10 each give QuantidadeVendas 2 and ValorTotal
            // 20.
            var json = JObject.Parse(recebido);
            Assert.That((long)json["Cnpj"], Is.EqualTo(Cnpj));
            Assert.That((long)json["TotaisVendas"]["QuantidadeVendas"], Is.EqualTo(2));
            Assert.That((decimal)json["TotaisVendas"]["ValorTotal"], Is.EqualTo(20m));
        }

        [Test]
        public void OffsetMedidoNoServidorNtpFicaNaConfiguracaoEEhUsadoPeloProvedor()
        {
            // NtpStub.exe is started on port 123 with the argument 90; the checks below expect an
            // offset of about 90 s, that is 90000 ms.
            standIn = IniciarProcesso("NtpStub.exe", "123 90");
            var container = CriarContainer();

            // The measured offset is saved to the configuration row; HorarioBrasilia is read after
            // that, in a separate unit of work.
            Executar(() => container.Resolver<IAtualizadorOffsetHorarioBrasilia>().AtualizarOffsetHorarioBrasilia());
            var horario = Executar(() => container.Resolver<IProvedorDataHora>().HorarioBrasilia);

            var offset = Executar(() => repositorio.ObterTodos<Configuracao>().Single().OffsetMilisegundosEmRelacaoBrasilia);
            // Expects 90000 ms with a 2000 ms tolerance.
            Assert.That((double)offset.Value, Is.EqualTo(90000).Within(2000));
            // The provider's time must equal the local clock plus 90 s, within 3 s.
            Assert.That(horario, Is.EqualTo(DateTime.Now.AddSeconds(90)).Within(TimeSpan.FromSeconds(3)));
        }

        private IContainerIoC IniciarGalnovan(string usuarioSenhaDoStandIn)
        {
            var container = CriarContainer();
            // Started only after CriarContainer has written the port, with arguments for the port,
            // an empty quoted string and the pair to accept.
            standIn = IniciarProcesso("GalnovanStub.exe", porta + " \"\" " + usuarioSenhaDoStandIn);
            return container;
        }

        /// <summary>
        /// The executor's installers on a TinyIoC container, after the settings PontoDeVenda.IntegracaoGalnovan reads are
        /// written: a new port for each test's stand-in, and its user's token.
        /// </summary>
        private IContainerIoC CriarContainer()
        {
            // A new free port for each container, so each test's server gets its own.
            porta = PortaLivre();
            var arquivo = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            var configuracao = ConfigurationManager.OpenMappedExeConfiguration(arquivo, ConfigurationUserLevel.None);
            // Both keys must already exist in the test's config file, since they are updated here,
            // not added.
            configuracao.AppSettings.Settings["UriGalnovan"].Value = "http://127.0.0.1:" + porta + "/";
            configuracao.AppSettings.Settings["UriGalnovanToken"].Value = CriptografiaProvider.Criptografar(UsuarioSenha, "PdvGratuito");
            configuracao.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            // Mono keeps the configuration it loaded first (its RefreshSection does nothing): it is dropped to be read again.
            var sistema = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            // The lookups are null-conditional: if either private field is missing, this step does
            // nothing.
            sistema?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(sistema, null);

            var container = new ContainerTinyIoC(new TinyIoCContainer());
            // Installers run in this order, and the environment registration comes after all of
            // them.
            foreach (var instalador in new IInstaladorIoC[] { new InstaladorBelririxCommons(), new InstaladorPontoDeVendaDominio(), new InstaladorVarejoHorario(), new InstaladorIntegracaoGalnovan() })
                instalador.Instalar(container);
            container.Registrar<IAmbienteExecucao>(new AmbienteProducao());
            return container;
        }

        private static Process IniciarProcesso(string exe, string argumentos)
        {
            // Runs the stub under mono from the test's base directory; stdout is redirected so its
            // first line can be awaited.
            var processo = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + " " + argumentos)
            {
                UseShellExecute = false, RedirectStandardOutput = true
            });
            // Each stand-in writes one line once it listens.
            processo.StandardOutput.ReadLine();
            return processo;
        }

        private JArray Recebidos()
        {
            // Fetches everything the stub on the current port recorded, as a JSON array that the
            // tests read by index.
            using (var cliente = new WebClient())
                return JArray.Parse(cliente.DownloadString("http://127.0.0.1:" + porta + "/recebidos"));
        }

        private static int PortaLivre()
        {
            // Port 0 makes the system choose a free port; the listener is stopped right after the
            // port number is read.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var livre = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return livre;
        }

        private T Executar<T>(Func<T> acao)
        {
            // Each call opens its own unit of work and runs acao in a transaction of it, returning
            // acao's result.
            using (var unitOfWork = fabrica.Criar())
                return unitOfWork.ExecutarEmTransacao(acao);
        }

        private static void ExecutarSql(string conexaoTexto, string sql)
        {
            using (var conexao = new MySqlConnection(conexaoTexto))
            {
                conexao.Open();
                // Plain ADO.NET, outside NHibernate; one string may hold several statements, as
                // the setup's DELETE list does.
                new MySqlCommand(sql, conexao).ExecuteNonQuery();
            }
        }
    }
}

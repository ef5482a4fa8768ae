/*
 * Exercises the executor's e-mail features through its own services and IoC container. These are
 * saving the SMTP configuration, the connection test, sending an authorized sale's note from the
 * sales list, and the scheduled sender. Setup for the whole fixture runs once: it creates the
 * database, deploys the schema, maps NHibernate and installs the container. Before each test the
 * configuration is saved again to point at ServidorSmtp, and the captured messages are cleared.
 * Repository work runs inside Em, which opens a unit of work and a transaction, and the assertions
 * read the raw messages the SMTP server captured.
 */
using System;
using System.Linq;
using System.Xml;
using Belririx.Core.Dominio.Servicos.Criptografia;
using Belririx.Core.Dominio.Servicos.Xml;
using Belririx.NHibernate;
using Belririx.Repositorios;
using Nancy.TinyIoc;
using NUnit.Framework;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe;
using PontoDeVenda.Dominio.EmissaoNFCe.Email;
using PontoDeVenda.Dominio.EmissaoNFCe.Email.Entidades;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Localizacao;
using PontoDeVenda.Dominio.Pagamentos.Enums;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Executor.Models.Configuracao;
using PontoDeVenda.Executor.Models.OperacoesVenda;
using PontoDeVenda.Executor.Servicos.Configuracoes;
using PontoDeVenda.Executor.Servicos.ListaVendas;
using PontoDeVenda.Executor.Sistema.Servicos;
using PontoDeVenda.Executor.TinyIoC;
using PontoDeVenda.Setup.Banco;
using Varejo.BancoDados.Setup;
using Varejo.Core.Ambiente;
using Varejo.Core.IoC;
using Varejo.Testes;

namespace Belririx.Email.Tests
{
    /// <summary>
    /// The executor's e-mail jobs through its own services and IoC wiring, on the MariaDB of
    /// scripts/mariadb-setup.sh (Varejo.Config from VAREJO_CONFIG, default /tmp/varejo-mariadb), in a database
    /// "teste_&lt;name&gt;" made afresh, and Belririx.Test's SMTPServer.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class TrabalhosEmailTests
    {
        /// <summary>
        /// Built once in OneTimeSetUp and shared by every test. Services are resolved from it each
        /// time they are needed.
        /// </summary>
        private IContainerIoC container;

        [OneTimeSetUp]
        public void IniciarExecutor()
        {
            // Runs once per fixture, so rows written by one test are still there for the next.
            BancoDeTeste.Criar();
            ExecutorDbDeployPontoDeVenda.Executar();
            InicializadorNHibernate.Inicializar(new AssembliesMapeamentoPontoDeVenda());
            container = TinyIoCInstaller.Instalar(new TinyIoCContainer());
        }

        [SetUp]
        public void SalvarConfiguracaoEmail()
        {
            // Stores the real password segredo before each test. The encryption test depends on
            // this, because its save with the marker must leave this stored value in place.
            Em(() => container.Resolver<ServicoConfiguracaoEmail>().Salvar(Configuracao("segredo")));
            // Cleared after the save so that AguardarMensagens sees only the messages sent during
            // the current test.
            ServidorSmtp.Mensagens.Clear();
        }

        [TearDown]
        public void FecharSessoes()
        {
            // Closes every session left open by Em or by the services, so the next test starts
            // with none.
            NHibernateSessionFactory.CloseAllSessions();
        }

        private T Em<T>(Func<T> funcao)
        {
            // Each call gets its own unit of work. The function's result comes back from inside
            // the transaction, and the unit of work is disposed afterwards.
            using (var unitOfWork = container.Resolver<IUnitOfWorkFactory>().Criar())
                return unitOfWork.ExecutarEmTransacao(funcao);
        }

        private void Em(Action acao)
        {
            // Wraps the action as a function returning 0, so it takes the same transactional path.
            Em(() => { acao(); return 0; });
        }

        private static ConfiguracaoEmailRequestModel Configuracao(string senha)
        {
            // The port comes from ServidorSmtp and SSL is off, so mail goes to the in-test server
            // on 127.0.0.1.
            return new ConfiguracaoEmailRequestModel
            {
                EmailRemetente = "loja@exemplo.com.br",
                NomeRemetente = "Loja",
                UriServidorSmtp = "127.0.0.1",
                PortaSmtp = ServidorSmtp.Porta,
                SenhaSmtp = senha,
                UsaSsl = false
            };
        }

        /// <summary>
        /// An authorized sale, its nfeProc stored as the executor stores it.
        /// </summary>
        private Venda CriarVendaAutorizada(string emailDestacadoNota)
        {
            return Em(() =>
            {
                var repositorio = container.Resolver<IRepositorio>();
                // Reuses a company already stored by an earlier test and builds a fixed one only
                // when none exists.
                var empresa = container.Resolver<IRepositorioEmpresa>().ObterEmpresa() ?? new Empresa
                {
                    Cnpj = 11222333000181, RazaoSocial = "Loja Teste Ltda", NomeFantasia = "Loja Teste", InscricaoEstadual = "1234567890",
                    Contato = new ContatoEmpresa { Email = "loja@exemplo.com.br" },
                    Endereco = new EnderecoEmpresa { Logradouro = "Rua A", Numero = "1", Bairro = "Centro", Cep = 90000000 }
                };
                // A newly built company has no municipality. It is looked up by code, and its
                // state is copied from it, so the address is complete before saving.
                if (empresa.Endereco.Municipio == null)
                {
                    empresa.Endereco.Municipio = repositorio.BuscarUm<Municipio>(m => m.Codigo == 4314902);
                    empresa.Endereco.Estado = empresa.Endereco.Municipio.Estado;
                }
                repositorio.SalvarOuAtualizar(empresa);

                // The key is 44 characters: 43, then 15 digits of the current time
                // (yyMMddHHmmssfff), then 27 ones. The time part keeps keys distinct between sales
                // created in the same database.
                var chave = "43" + DateTime.Now.ToString("yyMMddHHmmssfff").PadRight(42, '1');
                var xml = new XmlDocument();
                // The minimal nfeProc is compressed and stored so that the note's
                // IdArquivoAutorizacao refers to a file that really exists.
                xml.LoadXml("<nfeProc versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><NFe/><protNFe/></nfeProc>");
                var arquivo = new Arquivo(container.Resolver<ICompactadorDescompactador>().CompactarXml(xml));
                container.Resolver<IArmazenadorArquivosCompactados>().Armazenar(arquivo);

                var venda = new Venda(AmbienteEmissao.Homologacao) { Status = StatusVenda.Encerrada, DataFinalizacao = DateTime.Now, ValorTotal = 10m, EmailDestacadoNota = emailDestacadoNota };
                venda.Nota.Serie = 1;
                venda.Nota.Numero = 1;
                venda.Nota.DataHoraEmissao = DateTime.Now;
                venda.Nota.IdArquivoAutorizacao = arquivo.Id;
                venda.Autorizar(chave, "143000000000001", "2026-01-02T10:00:00-03:00", 1m, "http://127.0.0.1/consulta", "http://127.0.0.1/nfce?p=" + chave, "Obrigado");
                // The single item and the cash payment both total 10, matching ValorTotal.
                venda.AdicionarItem(new Item(venda, new CompProduto { Codigo = "1", Descricao = "Produto", UnidadeComercial = "UN", ValorUnitario = 10m }, 1, null, null));
                venda.AdicionarPagamento(new Pagamento(venda, TipoPagamento.Dinheiro, 10m, "Dinheiro"));
                repositorio.SalvarOuAtualizar(venda);
                return venda;
            });
        }

        private static void AssertEmailComXmlEPdf(string mensagem, Venda venda, params string[] destinatarios)
        {
            // All recipients must appear in one To header, comma-separated and in the given order.
            // The attachments are found by the key in their names, and the PDF also by its content
            // type.
            StringAssert.Contains("To: " + string.Join(", ", destinatarios), mensagem);
            StringAssert.Contains(venda.Nota.Chave + "-nfce.xml", mensagem);
            StringAssert.Contains(venda.Nota.Chave + ".pdf", mensagem);
            StringAssert.Contains("application/pdf", mensagem);
        }

        [Test]
        public void ConfiguracaoGuardaASenhaCriptografadaEDevolveOMarcador()
        {
            var servico = container.Resolver<ServicoConfiguracaoEmail>();
            Em(() => servico.Salvar(Configuracao(ServicoConfiguracaoEmail.SenhaFrontend)));

            // Read straight from the repository to get the stored value rather than what the
            // service hands back.
            var guardada = Em(() => container.Resolver<IRepositorioConfiguracaoEmail>().ObterConfiguracaoEmailAtual().SenhaSmtp);
            // The stored value differs from the plain password but decrypts back to it.
            Assert.AreNotEqual("segredo", guardada);
            Assert.AreEqual("segredo", CryptHelper.Descriptografar(guardada));
            // The service returns the marker in place of the password.
            Assert.AreEqual(ServicoConfiguracaoEmail.SenhaFrontend, Em(() => servico.ObterConfiguracaoEmailAtual()).SenhaSmtp);
        }

        [Test]
        public void TesteDeConexaoEnviaEmailAoProprioRemetente()
        {
            Em(() => container.Resolver<ServicoConfiguracaoEmail>().TestarConexao(Configuracao(ServicoConfiguracaoEmail.SenhaFrontend)));

            StringAssert.Contains("To: loja@exemplo.com.br", ServidorSmtp.AguardarMensagens(1).Single());
        }

        [Test]
        public void ListaDeVendasEnviaANotaAutorizadaParaDoisEnderecos()
        {
            var venda = CriarVendaAutorizada(null);

            // The addresses are one semicolon-separated string, and both must end up in a single
            // message.
            var resultado = Em(() => container.Resolver<ServicoListaVendas>().EnviarEmail(new EnviarEmailsRequestModel
            {
                IdVenda = venda.Id,
                EmailsSeparadosPorPontoEVirgula = "ana@exemplo.com.br;bia@exemplo.com.br"
            }));

            // MotivoFalha is shown as the failure message if the send did not succeed.
            Assert.IsTrue(resultado.ExecutadoComSucesso, resultado.MotivoFalha);
            AssertEmailComXmlEPdf(ServidorSmtp.AguardarMensagens(1).Single(), venda, "ana@exemplo.com.br", "bia@exemplo.com.br");
        }

        [Test]
        public void ServicoTemporizadoEnviaOEmailAgendado()
        {
            var venda = CriarVendaAutorizada("consumidor@exemplo.com.br");
            var agendamento = Em(() =>
            {
                // The schedule is created from the sale loaded in this transaction and queued in
                // the same one.
                var agendado = container.Resolver<IRepositorio>().Obter<Venda>(venda.Id).CriarAgendamentoEmailNFCeAutorizada();
                container.Resolver<IFilaEmailAgendadoNFCe>().Adicionar(agendado);
                return agendado;
            });

            // Called directly on the test thread, outside Em.
            container.Resolver<ServicoParaEnviarEmailsNFCe>().Executar();

            // The filter uses this sale's key because other queued mails may also go out in the
            // same pass.
            AssertEmailComXmlEPdf(ServidorSmtp.AguardarMensagens(1).Single(m => m.Contains(venda.Nota.Chave)), venda, "consumidor@exemplo.com.br");
            // The schedule is reloaded in a new transaction to read the status the service saved.
            Assert.AreEqual(StatusEnvioEmail.EnviadoComSucesso, Em(() => container.Resolver<IRepositorio>().Obter<AgendamentoEmailNFCe>(agendamento.Id).Status));
        }
    }
}

/*
 * Hosts the executor's bootstrapper and route builder in this process with NancyHost on a free
 * loopback port, with no separate executor process. ModuloTeste declares one route for each
 * Transacao option and one POST route bound to a model type. The tests call these routes over HTTP
 * and read the JSON reply. The bootstrapper swaps in a unit-of-work factory that counts the units
 * it creates. That count is shared by the whole fixture, so each test compares the count before
 * and after its request instead of its absolute value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Belririx.Core.Dominio.Entidades;
using Belririx.Repositorios;
using Nancy.Hosting.Self;
using Nancy.TinyIoc;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Sistema;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Tests
{
    /// <summary>
    /// An empty JSON object leaves Nome null, so validation returns the ErrorMessage "Informe o
    /// nome."
    /// </summary>
    public class ModeloTeste
    {
        [Required(ErrorMessage = "Informe o nome.")]
        public string Nome { get; set; }
    }

    /// <summary>
    /// Routes declared as the executor's modules declare them.
    /// </summary>
    public class ModuloTeste : VarejoBaseModule
    {
        /// <summary>
        /// The "teste" prefix places these routes at "teste/padrao", "teste/modelo" and so on.
        /// </summary>
        public ModuloTeste() : base("teste")
        {
            // This route gives no Transacao argument; the test expects exactly one unit of work to
            // be opened for it.
            Get["padrao"] = _ => ResultadoOperacao.ComSucesso();
            Get["sem-transacao", Transacao.SemTransacao] = _ => ResultadoOperacao.ComSucesso();
            Get["independente", Transacao.Independente] = _ => ResultadoOperacao.ComSucesso();
            // The model type is passed in the route declaration, and the handler reads the bound
            // object from b.Model and returns its Nome as "dados".
            Post["modelo", Transacao.Nao, typeof(ModeloTeste)] = b => ResultadoOperacao.ComSucesso(((ModeloTeste)b.Model).Nome);
        }
    }

    /// <summary>
    /// The executor's bootstrapper and route builder in this process, with a unit-of-work factory that counts the
    /// units it opens in place of the database's.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class RotasTestes
    {
        /// <summary>
        /// Runs every action directly and has nothing to commit or release, so only the number of
        /// units created is observed.
        /// </summary>
        private class UnidadeTrabalho : IUnitOfWork
        {
            public void Finalizar() { }
            public void ExecutarEmTransacao(Action action) => action();
            public R ExecutarEmTransacao<R>(Func<R> func) => func();
            public void Evict<T>(T entidade) where T : Entidade { }
            public void Dispose() { }
        }

        private class FabricaContada : IUnitOfWorkFactory
        {
            /// <summary>
            /// Incremented by every Criar. The overload that takes a key delegates here, so it is
            /// counted too.
            /// </summary>
            public int Criadas;
            public IUnitOfWork Criar() { Criadas++; return new UnidadeTrabalho(); }
            public IUnitOfWork Criar(string dataBaseFatoryKey) => Criar();
            /// <summary>
            /// Stateless units are not supported, so any route that asks for one fails here.
            /// </summary>
            public IStatelessUnitOfWork CriarStateless() => throw new NotSupportedException();
            public IStatelessUnitOfWork CriarStateless(string dataBaseFatoryKey) => throw new NotSupportedException();
        }

        private class BootstrapperTeste : VarejoBootstrapper
        {
            public readonly FabricaContada Fabrica = new FabricaContada();

            /// <summary>
            /// The registration comes after the base call, so this Fabrica instance is the one the
            /// container resolves for IUnitOfWorkFactory.
            /// </summary>
            protected override void ConfigureApplicationContainer(TinyIoCContainer container)
            {
                base.ConfigureApplicationContainer(container);
                container.Register<IUnitOfWorkFactory>(Fabrica);
            }
        }

        private readonly BootstrapperTeste bootstrapper = new BootstrapperTeste();
        private NancyHost host;
        private HttpClient cliente;

        [OneTimeSetUp]
        public void Iniciar()
        {
            // Port 0 makes the operating system assign a free port. It is read and released before
            // NancyHost binds the same address.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var endereco = "http://127.0.0.1:" + ((IPEndPoint)ouvinte.LocalEndpoint).Port + "/";
            ouvinte.Stop();
            host = new NancyHost(bootstrapper, new Uri(endereco));
            host.Start();
            cliente = new HttpClient { BaseAddress = new Uri(endereco) };
        }

        [OneTimeTearDown]
        public void Parar()
        {
            cliente?.Dispose();
            host?.Dispose();
        }

        [TestCase("padrao", 1)]
        [TestCase("sem-transacao", 0)]
        [TestCase("independente", 0)]
        public void Abre_unidade_de_trabalho_conforme_a_transacao_da_rota(string rota, int unidadesAbertas)
        {
            var antes = bootstrapper.Fabrica.Criadas;

            // GetStringAsync throws on a non-success status, so a failed route fails the test
            // here.
            var resposta = JObject.Parse(cliente.GetStringAsync("teste/" + rota).Result);

            Assert.AreEqual(true, (bool)resposta["sucesso"]);
            // Only the difference is compared, because other tests in the fixture also increase
            // Criadas.
            Assert.AreEqual(unidadesAbertas, bootstrapper.Fabrica.Criadas - antes);
        }

        [Test]
        public void Rota_com_modelo_valida_antes_de_executar_e_entrega_o_modelo()
        {
            // "{}" has no Nome and is rejected with the model's message. The valid body comes back
            // with Nome as "dados".
            var invalido = Postar("{}");
            var valido = Postar("{\"Nome\":\"Ana\"}");

            Assert.AreEqual(false, (bool)invalido["sucesso"]);
            Assert.AreEqual("Informe o nome.", (string)invalido["erros"][0]["mensagem"]);
            Assert.AreEqual("Ana", (string)valido["dados"]);
        }

        private JObject Postar(string json)
        {
            var resposta = cliente.PostAsync("teste/modelo", new StringContent(json, Encoding.UTF8, "application/json")).Result;
            return JObject.Parse(resposta.Content.ReadAsStringAsync().Result);
        }
    }
}

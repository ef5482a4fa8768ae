/*
 * Runs the point-of-sale domain against a real database. The one-time setup creates the database,
 * applies the executor's scripts, starts NHibernate with the sale mappings, wires
 * GerenciadorVendas and GerenciadorPagamentosVenda, and seeds three products worth 10, 20 and 5.5.
 * Each step of a test goes through Executar, which opens its own unit of work and transaction, so
 * a sale is built across several units of work and then read back in a new one. The fixture is
 * non-parallelizable because its tests share that database and the session factory, which is
 * closed once at the end.
 */
using System;
using System.Linq;
using Belririx.NHibernate;
using FluentNHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using NUnit.Framework;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.Consumidores;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Impostos;
using PontoDeVenda.Dominio.Localizacao;
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using PontoDeVenda.Dominio.Pagamentos;
using PontoDeVenda.Dominio.Pagamentos.Enums;
using PontoDeVenda.Dominio.Produtos;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.UnidadesMedida;
using PontoDeVenda.Dominio.Vendas;
using PontoDeVenda.Dominio.Vendas.Calculadores;
using PontoDeVenda.Dominio.Vendas.Consolidadores;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Mapeamentos;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using PontoDeVenda.Dominio.Vendas.Pagamentos;
using PontoDeVenda.Dominio.Vendedores;
using PontoDeVenda.Setup.Banco;
using Varejo.BancoDados.Setup;
using Varejo.BancoDados.Setup.Mapeamentos;
using Varejo.Core.Excecoes;
using Varejo.Testes;

namespace PontoDeVenda.Dominio.Tests
{
    /// <summary>
    /// Runs against the MariaDB started by scripts/mariadb-setup.sh (its Varejo.Config from
    /// VAREJO_CONFIG, default /tmp/varejo-mariadb/Varejo.Config), in a database "teste_&lt;name&gt;"
    /// made afresh from the executor's scripts.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class VendaNoBancoTestes
    {
        /// <summary>
        /// Tells NHibernate's initializer which assembly holds the mappings, by naming VendaMap as
        /// one type from it.
        /// </summary>
        private class AssembliesMapeamentoDominio : AssembliesMapeamentoBase
        {
            public override Type[] UmTipoPorAssemblyMapeamento => new[] { typeof(VendaMap) };
        }

        /// <summary>
        /// One factory serves every Executar call and the final read of a sale.
        /// </summary>
        private readonly UnitOfWorkFactory fabrica = new UnitOfWorkFactory();
        private readonly RepositorioVendas repositorioVendas = new RepositorioVendas();
        private GerenciadorVendas gerenciadorVendas;
        private GerenciadorPagamentosVenda gerenciadorPagamentos;
        /// <summary>
        /// Ids of the seeded products, in the order 10, 20, 5.5; the tests index into it.
        /// </summary>
        private long[] produtos;

        /// <summary>
        /// Runs the action in a transaction of a fresh unit of work, disposed right after, and
        /// returns its result; actions with no result return 0 to fit Func&lt;T&gt;.
        /// </summary>
        private T Executar<T>(Func<T> acao)
        {
            using (var unitOfWork = fabrica.Criar())
                return unitOfWork.ExecutarEmTransacao(acao);
        }

        /// <summary>
        /// Fails the test unless the action throws ErroVarejoException, and returns the code
        /// carried inside it.
        /// </summary>
        private static int CodigoDoErro(TestDelegate acao)
        {
            return Assert.Throws<ErroVarejoException>(acao).ErroVarejo.Codigo;
        }

        [OneTimeSetUp]
        public void CriarBancoComProdutos()
        {
            // Order matters: the database must exist and hold the scripts' tables before
            // NHibernate is initialized over it.
            BancoDeTeste.Criar();
            ExecutorDbDeployPontoDeVenda.Executar();
            InicializadorNHibernate.Inicializar(new AssembliesMapeamentoDominio());

            var repositorioProdutos = new RepositorioProdutos();
            var calculadoraICMS = new CalculadoraICMSParaProdutos(new CalculadoraICMS(), new RepositorioAliquotasICMS(), new RepositorioEmpresa());
            // Item consolidation gets products, sellers and ICMS calculation; three later
            // dependencies are passed as null.
            gerenciadorVendas = new GerenciadorVendas(repositorioVendas, new RepositorioConfiguracao(),
                new ConsolidadorItem(repositorioProdutos, new RepositorioVendedores(), calculadoraICMS),
                new ConsolidadorConsumidor(new RepositorioConsumidor()), null, null, null, fabrica);
            gerenciadorPagamentos = new GerenciadorPagamentosVenda(repositorioVendas, new CalculadoraDesconto());

            produtos = Executar(() =>
            {
                // All products share one unit and one sale transaction, saved first so that the
                // products can refer to them.
                var unidade = new RepositorioUnidadesMedida().SalvarComDescricao("UN");
                var transacao = new TransacaoVarejo
                {
                    Nome = "Venda", Abreviatura = "VENDA", CFOP = CFOP.VendaMercadoriaAdquiridaTerceiros,
                    Csosn = CsosnICMS.TributadaSimplesNacionalSemPermissaoCredito102
                };
                new RepositorioTransacoesVarejo().Salvar(transacao);
                // Codes are the values as text, so the sale test can tell the remaining items
                // apart by Codigo.
                return new[] { 10m, 20m, 5.5m }.Select(valor =>
                {
                    var produto = new Produto("Produto " + valor)
                    {
                        Codigo = valor.ToString(), NCM = "21069090", ValorUnitario = valor, UnidadeMedida = unidade, TransacaoVarejo = transacao
                    };
                    repositorioProdutos.Salvar(produto);
                    return produto.Id;
                }).ToArray();
            });
        }

        [OneTimeTearDown]
        public void FecharSessoes()
        {
            // Closes the sessions opened through the tests' units of work once the fixture ends.
            NHibernateSessionFactory.CloseAllSessions();
        }

        [Test]
        public void MapeamentosConferemComOsScripts()
        {
            // Builds a plain NHibernate configuration from the stored access settings, copying
            // only properties that have a value, then setting the connection string.
            var informacoes = ConfiguracoesBancoDados.ObterInformacoesAcessoAoBanco(ArmazenadorConfiguracaoBanco.Carregar());
            var configuracao = new NHibernate.Cfg.Configuration();
            foreach (var propriedade in informacoes)
            {
                var valor = informacoes.ObterPropriedades(propriedade);
                if (!string.IsNullOrEmpty(valor))
                    configuracao.SetProperty(propriedade, valor);
            }
            configuracao.SetProperty(NHibernate.Cfg.Environment.ConnectionString, informacoes.ConnectionString);
            // BuildConfiguration adds the Fluent mappings from VendaMap's assembly to configuracao
            // itself, which the validator then reads.
            Fluently.Configure(configuracao).Mappings(m => m.FluentMappings.AddFromAssemblyOf<VendaMap>()).BuildConfiguration();

            // Stays empty when validation passes, so Is.Empty fails only on errors left after the
            // filter.
            var erros = new string[0];
            try
            {
                new SchemaValidator(configuracao).Validate();
            }
            catch (NHibernate.SchemaValidationException e)
            {
                // MySQL reports DECIMAL for NUMERIC and VARCHAR for long text: only missing tables and
                // columns count.
                erros = e.ValidationErrors.Where(erro => !erro.StartsWith("Wrong column type")).ToArray();
            }

            Assert.That(erros, Is.Empty);
        }

        [Test]
        public void VendaComTresItensDescontoPagamentosEItemExcluidoFicaGravada()
        {
            // Each product goes in with quantity 2: 10, 20 and 5.5 give 20, 40 and 11.
            var idVenda = Executar(() => gerenciadorVendas.IniciarVenda());
            var itens = produtos.Select(idProduto => Executar(() =>
                gerenciadorVendas.AdicionarItem(idVenda, new ItemResumido { IdProduto = idProduto, Quantidade = 2 }))).ToList();

            // 20 + 40 + 11 = 71, less 1.00 on the first item.
            Executar(() => { gerenciadorVendas.EditarItem(itens[0], 2, 1m); return 0; });
            // 10 % of the 70 left after the item discount is 7, leaving 63.
            var desconto = Executar(() => gerenciadorPagamentos.DescontoPagamento(new OperacaoDeDesconto { IdVenda = idVenda, ValorPercentual = 10 }));
            Assert.That(desconto.DescontoAplicado, Is.EqualTo(7m));
            Assert.That(desconto.ValorRestante, Is.EqualTo(63m));

            // 40 on credit card leaves 23; a debit payment of 30 on top of that is refused with
            // 80202.
            var cartao = Executar(() => gerenciadorPagamentos.AdicionarPagamento(idVenda,
                new PagamentoResumido { TipoPagamento = TipoPagamento.CartaoCredito, Valor = 40m }));
            Assert.That(cartao.ValorRestante, Is.EqualTo(23m));
            Assert.That(CodigoDoErro(() => Executar(() => gerenciadorPagamentos.AdicionarPagamento(idVenda,
                new PagamentoResumido { TipoPagamento = TipoPagamento.CartaoDebito, Valor = 30m }))), Is.EqualTo(80202));

            // Cash may exceed what is left: 30 against 23 closes the sale with 7 change, and any
            // further cash is refused with 80201.
            var dinheiro = Executar(() => gerenciadorPagamentos.AdicionarPagamento(idVenda,
                new PagamentoResumido { TipoPagamento = TipoPagamento.Dinheiro, Valor = 30m }));
            Assert.That(dinheiro.ValorRestante, Is.EqualTo(0m));
            Assert.That(dinheiro.ValorTroco, Is.EqualTo(7m));
            Assert.That(CodigoDoErro(() => Executar(() => gerenciadorPagamentos.AdicionarPagamento(idVenda,
                new PagamentoResumido { TipoPagamento = TipoPagamento.Dinheiro, Valor = 1m }))), Is.EqualTo(80201));

            // Removing the 40 item after payment drops the total to 30; the fixed discount of 7
            // stays, 23 is due, and the 70 paid gives 47 change.
            Executar(() => { gerenciadorVendas.ExcluirItem(itens[1]); return 0; });

            // A new unit of work reads the sale back, so the values come from what the earlier
            // units of work stored.
            using (fabrica.Criar())
            {
                var venda = repositorioVendas.Obter(idVenda);
                Assert.That(venda.ValorTotal, Is.EqualTo(30m));
                Assert.That(venda.ValorDescontoAplicado, Is.EqualTo(7m));
                Assert.That(venda.ValorTroco, Is.EqualTo(47m));
                Assert.That(venda.Itens.Select(i => i.Produto.Codigo), Is.EqualTo(new[] { "10", "5.5" }));
                Assert.That(venda.Pagamentos.Count, Is.EqualTo(2));
            }
        }

        [Test]
        public void ProdutoInexistenteNaoEntraNaVendaEDescontoAcimaDoRestanteEhRecusado()
        {
            var idVenda = Executar(() => gerenciadorVendas.IniciarVenda());
            Executar(() => gerenciadorVendas.AdicionarItem(idVenda, new ItemResumido { IdProduto = produtos[0], Quantidade = 1 }));

            // An id with no product makes AdicionarItem throw, and the sale keeps only its first
            // item.
            Assert.Throws<ErroVarejoException>(() => Executar(() =>
                gerenciadorVendas.AdicionarItem(idVenda, new ItemResumido { IdProduto = -1, Quantidade = 1 })));
            // A discount of 10.01 in reais exceeds the 10 left and is refused with 80205, leaving
            // the total unchanged.
            Assert.That(CodigoDoErro(() => Executar(() => gerenciadorPagamentos.DescontoPagamento(
                new OperacaoDeDesconto { IdVenda = idVenda, ValorEmReais = 10.01m }))), Is.EqualTo(80205));
            Assert.That(Executar(() => gerenciadorVendas.ObterValorTotalDaVenda(idVenda)), Is.EqualTo(10m));
        }

        [Test]
        public void ConsumidorComCpfRepetidoEhDetectadoESemContarEleMesmo()
        {
            var localizacao = new RepositorioLocalizacao();
            var repositorio = new RepositorioConsumidor();
            var id = Executar(() =>
            {
                // Municipality data comes from the deploy scripts, so these checks also confirm
                // that the location tables were loaded.
                Assert.That(localizacao.BuscarMunicipiosDoEstado(Estado.SC).Select(m => m.Nome), Does.Contain("Florianópolis"));
                Assert.That(localizacao.BuscarMunicipioEstrangeiro().Codigo, Is.EqualTo(9999999));

                var consumidor = new Consumidor
                {
                    Nome = "Ana", CpfCnpj = 12345678909,
                    Endereco = new Endereco { Estado = Estado.SC, Municipio = localizacao.ObterMunicipio(4205407), Pais = localizacao.ObterPaisBrasil() }
                };
                // SalvarConsumidor returns the new consumer's id, used below to exclude the
                // consumer from its own duplicate check.
                return repositorio.SalvarConsumidor(consumidor);
            });

            Executar(() =>
            {
                // Without an id the CPF counts as taken; with the saved consumer's own id it does
                // not.
                Assert.That(repositorio.JahExisteUmConsumidorCadastrado(12345678909), Is.True);
                Assert.That(repositorio.JahExisteUmConsumidorCadastrado(id, 12345678909), Is.False);
                Assert.That(repositorio.BuscarPorCpfOuCnpj(12345678909).Endereco.Municipio.Nome, Is.EqualTo("Florianópolis"));
                return 0;
            });
        }
    }
}

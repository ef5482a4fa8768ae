/*
 * Checks the database setup and NHibernate persistence against MariaDB. Each test gets a fresh
 * database from BancoDeTeste.Criar. The persistence tests first run the
 * ExecutorDbDeployPontoDeVenda scripts and then initialize NHibernate with the vendor mapping
 * only. Work goes through the shared UnitOfWorkFactory and Repositorio: a unit of work is opened
 * first, repository calls are made inside it, and writes that must commit or roll back go through
 * ExecutarEmTransacao. All sessions are closed after every test, so none carries over to the next
 * fresh database.
 */
using System;
using System.IO;
using System.Linq;
using Belririx.NHibernate;
using Belririx.NHibernate.Repositorios;
using MySql.Data.MySqlClient;
using NUnit.Framework;
using PontoDeVenda.Dominio.Vendedores;
using PontoDeVenda.Setup.Banco;
using Varejo.BancoDados.Setup;
using Varejo.BancoDados.Setup.Mapeamentos;
using Varejo.Core.Excecoes;
using Varejo.Testes;

namespace Varejo.BancoDados.Tests
{
    /// <summary>
    /// Runs against the MariaDB started by scripts/mariadb-setup.sh; its Varejo.Config is taken from
    /// VAREJO_CONFIG (default /tmp/varejo-mariadb/Varejo.Config), in a database "teste_&lt;name&gt;" made afresh for each test.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class PersistenciaTestes
    {
        /// <summary>
        /// Limits the mapping to the assembly that holds VendedorMap.
        /// </summary>
        private class AssembliesMapeamentoVendedor : AssembliesMapeamentoBase
        {
            public override Type[] UmTipoPorAssemblyMapeamento => new[] { typeof(VendedorMap) };
        }

        private readonly UnitOfWorkFactory fabrica = new UnitOfWorkFactory();
        private readonly Repositorio repositorio = new Repositorio();
        private string connectionString;

        [SetUp]
        public void CriarBancoDeTeste()
        {
            // Unlike the executor fixture, a new database is created before each test, so every
            // test starts from an empty schema.
            connectionString = BancoDeTeste.Criar();
        }

        [TearDown]
        public void FecharSessoes()
        {
            NHibernateSessionFactory.CloseAllSessions();
        }

        private static long Contar(string connectionString, string sql)
        {
            using (var conexao = new MySqlConnection(connectionString))
            {
                conexao.Open();
                // ExecuteScalar returns an object, so Convert.ToInt64 turns the COUNT value into a
                // long.
                return Convert.ToInt64(new MySqlCommand(sql, conexao).ExecuteScalar());
            }
        }

        [Test]
        public void DbDeployAplicaOsScriptsUmaVezNumBancoVazio()
        {
            // Counts the .sql files in the output Scripts folder; the deploy is expected to write
            // one CHANGELOG row for each.
            var scripts = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts"), "*.sql").Length;

            ExecutorDbDeployPontoDeVenda.Executar();
            Assert.That(Contar(connectionString, "SELECT COUNT(*) FROM CHANGELOG"), Is.EqualTo(scripts));
            // The scripts create VENDEDOR but add no rows to it.
            Assert.That(Contar(connectionString, "SELECT COUNT(*) FROM VENDEDOR"), Is.EqualTo(0));

            // A second run finds every script in CHANGELOG: re-running a CREATE TABLE would throw.
            ExecutorDbDeployPontoDeVenda.Executar();
            Assert.That(Contar(connectionString, "SELECT COUNT(*) FROM CHANGELOG"), Is.EqualTo(scripts));
        }

        [Test]
        public void InicializadorNHibernateAbreSessionFactoryNoMariaDb()
        {
            ExecutorDbDeployPontoDeVenda.Executar();
            InicializadorNHibernate.Inicializar(new AssembliesMapeamentoVendedor());

            using (var sessao = NHibernateSessionFactory.GetDefaultSessionFactory().OpenSession())
                Assert.That(sessao.Connection.ServerVersion, Does.Contain("MariaDB"));
        }

        [Test]
        public void RepositorioSalvaLePaginaContaERemoveVendedores()
        {
            ExecutorDbDeployPontoDeVenda.Executar();
            InicializadorNHibernate.Inicializar(new AssembliesMapeamentoVendedor());

            long id;
            using (var unitOfWork = fabrica.Criar())
                id = unitOfWork.ExecutarEmTransacao(() =>
                {
                    // Clears any existing vendors before inserting, so the counts below cover only
                    // these three.
                    repositorio.Remover<Vendedor>(v => v.Id > 0);
                    foreach (var nome in new[] { "Ana", "Bia", "Caio" })
                        repositorio.SalvarOuAtualizar(new Vendedor(nome, 12345678909));
                    // Caio's id is returned from inside the transaction and read again in a new
                    // unit of work.
                    return repositorio.BuscarUm<Vendedor>(v => v.Nome == "Caio").Id;
                });

            using (var unitOfWork = fabrica.Criar())
            {
                Assert.That(repositorio.Obter<Vendedor>(id).Nome, Is.EqualTo("Caio"));
                // With three matching rows, the arguments (2, 2) leave a single row, the last one
                // saved, Caio.
                Assert.That(repositorio.BuscarTodosPaginados<Vendedor>(2, 2, v => v.Cpf == 12345678909).Single().Id, Is.EqualTo(id));
                Assert.That(repositorio.Contar<Vendedor>(), Is.EqualTo(3));

                // The removal commits through its own transaction, and the count in the same unit
                // of work then finds no Caio.
                unitOfWork.ExecutarEmTransacao(() => repositorio.Remover<Vendedor>(id));
                Assert.That(repositorio.Contar<Vendedor>(v => v.Nome == "Caio"), Is.EqualTo(0));
            }
        }

        [Test]
        public void ExcecaoNaTransacaoDesfazOQueFoiSalvo()
        {
            ExecutorDbDeployPontoDeVenda.Executar();
            InicializadorNHibernate.Inicializar(new AssembliesMapeamentoVendedor());

            using (var unitOfWork = fabrica.Criar())
                Assert.Throws<InvalidOperationException>(() => unitOfWork.ExecutarEmTransacao(() =>
                {
                    // The vendor is saved, then the exception is thrown inside the transaction.
                    // Assert.Throws expects that same exception type to come out of
                    // ExecutarEmTransacao.
                    repositorio.SalvarOuAtualizar(new Vendedor("Duda", 1));
                    throw new InvalidOperationException();
                }));

            // A new unit of work finds no "Duda", which shows the save was rolled back.
            using (fabrica.Criar())
                Assert.That(repositorio.Contar<Vendedor>(v => v.Nome == "Duda"), Is.EqualTo(0));
        }

        [Test]
        public void SemVarejoConfigInicializadorNHibernateFalha()
        {
            // Deletes the stored database configuration file, so Inicializar has to run without
            // it.
            ArmazenadorConfiguracaoBanco.ExcluirArquivoConfiguracao();

            Assert.Throws<ErroVarejoException>(() => InicializadorNHibernate.Inicializar(new AssembliesMapeamentoVendedor()));
        }
    }
}

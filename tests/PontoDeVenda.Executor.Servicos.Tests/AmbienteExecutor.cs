using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using MySql.Data.MySqlClient;
using Nancy.Hosting.Self;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using PontoDeVenda.Setup.Banco;
using Varejo.BancoDados.Setup;
using Varejo.Testes;

namespace PontoDeVenda.Executor.Servicos.Tests
{
    /// <summary>
    /// The executor as it starts: its schema deployed into the database "teste_varejo" of the MariaDB
    /// of scripts/mariadb-setup.sh (Varejo.Config from VAREJO_CONFIG, default
    /// /tmp/varejo-mariadb/Varejo.Config), NHibernate on its maps and its Nancy host on a free port
    /// of 127.0.0.1, with a configuration, a unit, a retail transaction, a salesperson, a consumer
    /// and a product.
    /// </summary>
    [SetUpFixture]
    public class AmbienteExecutor
    {
        public static string DiretorioMariaDb;
        public static string NomeBanco;
        public static HttpClient Cliente;
        private static string conexao;
        private NancyHost host;

        [OneTimeSetUp]
        public void Iniciar()
        {
            DiretorioMariaDb = Path.GetDirectoryName(BancoDeTeste.Origem);
            conexao = BancoDeTeste.Criar();
            NomeBanco = new MySqlConnectionStringBuilder(conexao).Database;
            ExecutorDbDeployPontoDeVenda.Executar("");
            InicializadorNHibernate.Inicializar(new AssembliesMapeamentoPontoDeVenda());

            Sql("INSERT INTO CONFIGURACAO (SERIE, PROXIMO_NUMERO, TIPO_AMBIENTE, QUANTIDADE_DIAS_HISTORICO_BACKUP, TIPO_GERACAO_CODIGO_PRODUTO) VALUES (1, 1, 2, 3, 0);" +
                "INSERT INTO UNIDADE_MEDIDA (DESCRICAO) VALUES ('UN');" +
                "INSERT INTO TRANSACAO_VAREJO (NOME, ABREVIATURA, CFOP, CSOSN, INTEGRADA) VALUES ('Venda de mercadoria', 'VND', 5102, 102, 0);" +
                "INSERT INTO VENDEDOR (INTEGRADA, NOME, CPF) VALUES (0, 'Ana Vendedora', 12345678909);" +
                "INSERT INTO CONSUMIDOR (NOME, CPF_CNPJ, EMAIL, DATA_ULTIMA_EDICAO, INTEGRADA, LOGRADOURO) VALUES ('Bruno Consumidor', 98765432100, 'bruno@exemplo.com', NOW(), 0, 'Rua A');" +
                "INSERT INTO PRODUTO (CODIGO, DESCRICAO, NCM, INTEGRADA, VALOR_UNITARIO, ORIGEM_MERCADORIA, UNIDADE_MEDIDA_ID, TRANSACAO_VAREJO_ID) VALUES ('P1', 'Café torrado', '09012100', 0, 12.5, 0, 1, 1);");

            var porta = PortaLivre();
            host = new NancyHost(new PontoDeVenda.Executor.Sistema.VarejoBootstrapper(), new Uri("http://127.0.0.1:" + porta + "/"));
            host.Start();
            Cliente = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + porta + "/") };
        }

        [OneTimeTearDown]
        public void Parar()
        {
            Cliente?.Dispose();
            host?.Dispose();
        }

        private static int PortaLivre()
        {
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return porta;
        }

        private static object Executar(string connectionString, string sql, params MySqlParameter[] parametros)
        {
            using (var conexaoMySql = new MySqlConnection(connectionString))
            {
                conexaoMySql.Open();
                var comando = new MySqlCommand(sql, conexaoMySql);
                comando.Parameters.AddRange(parametros);
                return comando.ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs SQL on the test database through a connection of its own (no pool), returning the
        /// first column of the first row.
        /// </summary>
        public static object Sql(string sql, params MySqlParameter[] parametros)
        {
            return Executar(new MySqlConnectionStringBuilder(conexao) { Pooling = false }.ConnectionString, sql, parametros);
        }

        public static JToken Json(HttpResponseMessage resposta)
        {
            return JToken.Parse(resposta.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// A member of a reply whatever the case the serializer gave its name.
        /// </summary>
        public static JToken Campo(JToken objeto, string nome)
        {
            return ((JObject)objeto).GetValue(nome, StringComparison.OrdinalIgnoreCase);
        }
    }
}

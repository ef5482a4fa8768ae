/*
 * Runs the sale screen's calls against a running executor and checks the sums it returns, its
 * details and list views, and the rows stored in MySQL. A one-time setup creates a unit, a
 * transaction and three products, which the tests find by bar code, code or description. Each test
 * opens its own sale, so the tests do not depend on one another, though they share one executor
 * and database. Enviar sends any method with a JSON body, while Dados and Erro split successful
 * and refused answers.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace PontoDeVenda.Executor.Tests
{
    /// <summary>
    /// Selling through the routes of the executor started as ExecutorEmExecucaoTestes starts it, as the sale screen
    /// calls them: products found by bar code, code or description, items, discounts, payments and the sales list.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class VendaTestes
    {
        /// <summary>
        /// Started once in the setup and stopped in Parar; every request and query goes through it.
        /// </summary>
        private readonly ExecutorEmExecucaoTestes executor = new ExecutorEmExecucaoTestes();

        /// <summary>
        /// A unit, a transaction with ICMS (CST 00, the products' own 18% rate) and three products.
        /// </summary>
        [OneTimeSetUp]
        public void IniciarComProdutos()
        {
            // The unit and the transaction must exist before the products can refer to them.
            executor.IniciarExecutor();
            Dados(Enviar("POST", "unidades-medida", new { Descricao = "UN" }));
            Dados(Enviar("POST", "transacao-varejo", new { Nome = "Venda de mercadoria", Abreviatura = "VENDA", Cfop = 5102, Cst = 0 }));
            // MAX(ID) picks the rows just inserted, which depends on nothing else inserting at the
            // same time.
            var unidade = long.Parse(Consultar("SELECT MAX(ID) FROM UNIDADE_MEDIDA"));
            var transacao = long.Parse(Consultar("SELECT MAX(ID) FROM TRANSACAO_VAREJO"));
            // Only T01 has a bar code. Leite's price has three decimals, so its totals need
            // rounding.
            foreach (var produto in new[] { new[] { "T01", "7891234567895", "Cafe 500g", "10,00" }, new[] { "T02", null, "Acucar 1kg", "4,35" }, new[] { "T03", null, "Leite 1L", "3,333" } })
                Dados(Enviar("POST", "produtos", new
                {
                    Codigo = produto[0], EAN = produto[1], Descricao = produto[2], ValorUnitario = produto[3], NCM = "21069090", Origem = 0,
                    PercentualAliquotaPersonalizada = "18", UnidadeMedida = unidade, TransacaoVarejo = transacao
                }));
        }

        [OneTimeTearDown]
        public void Parar() => executor.PararExecutor();

        [Test]
        public void Venda_com_tres_itens_descontos_dois_pagamentos_e_item_excluido_fica_gravada()
        {
            // The consumer must exist before the sale can reference it; its name is asserted at
            // the end.
            var idConsumidor = (long)Dados(Enviar("POST", "consumidores", new
            {
                Documento = "52998224725", Nome = "Maria Silva", Email = "maria@cliente.test",
                Endereco = new { Logradouro = "Rua B", Numero = "2", Bairro = "Centro", Cep = "01001000", CodigoMunicipio = 3550308, CodigoEstado = 35 }
            }))["idConsumidor"];
            var idVenda = (long)Dados(Enviar("POST", "venda/iniciar", new { }))["idVenda"];
            Dados(Enviar("POST", "venda/definir-consumidor", new { IdVenda = idVenda, IdConsumidor = idConsumidor }));

            // Bar code and internal code add the one product found; a description only lists what it finds.
            var cafe = Dados(Enviar("POST", "produtos/buscar", new { IdVenda = idVenda, FiltroProduto = "7891234567895", Quantidade = "3" }));
            // 3 × 10,00 = 30.00.
            Assert.AreEqual(30.00m, (decimal)cafe["itemAdicionado"]["valorFinal"]);
            // 2 × 4,35 = 8,70 with 10% off, giving a discount of 0,87 and a total of 30,00 + 7,83
            // = 37,83.
            var acucar = Dados(Enviar("POST", "produtos/buscar", new { IdVenda = idVenda, FiltroProduto = "T02", Quantidade = "2", DescontoPercentual = 10 }))["itemAdicionado"];
            Assert.AreEqual(0.87m, (decimal)acucar["descontoAplicado"]);
            Assert.AreEqual(37.83m, (decimal)acucar["totalVenda"]);
            var pesquisa = Dados(Enviar("POST", "produtos/buscar", new { IdVenda = idVenda, FiltroProduto = "Leite", Quantidade = "1" }));
            // A description search returns a list with no item added, so idItem is null.
            Assert.AreEqual(true, (bool)pesquisa["ehRetornoPesquisa"]);
            Assert.AreEqual(JTokenType.Null, pesquisa["itensPesquisa"][0]["idItem"].Type);

            // Adds the found product by its ID, which is how the screen adds a search result.
            var idLeite = (long)Dados(Enviar("POST", "item-venda/adicionar", new { IdVenda = idVenda, IdProduto = (long)pesquisa["itensPesquisa"][0]["idProduto"], Quantidade = "3" }))["idItem"];
            // 4 × 3.333 = 13.33, less 1.50; then 10% off the 30.00 of coffee: 27.00 + 7.83 + 11.83.
            var leite = Dados(Enviar("PUT", "item-venda/editar", new { IdVenda = idVenda, IdItem = idLeite, Quantidade = "4", DescontoEmReais = 1.5m }));
            Assert.AreEqual(11.83m, (decimal)leite["valorFinalItem"]);
            var editado = Dados(Enviar("PUT", "item-venda/editar", new { IdVenda = idVenda, IdItem = (long)cafe["itemAdicionado"]["idItem"], Quantidade = "3", DescontoPercentual = 10 }));
            // 10% of 30.00.
            Assert.AreEqual(3.00m, (decimal)editado["valorDesconto"]);
            // 27.00 + 7.83 + 11.83 = 46.66.
            Assert.AreEqual(46.66m, (decimal)editado["totalVenda"]);

            // A new discount replaces the one before it.
            Assert.AreEqual(4.67m, (decimal)Dados(Enviar("POST", "pagamentovenda/desconto", new { IdVenda = idVenda, ValorPercentual = 10 }))["descontoAplicado"]);
            var desconto = Dados(Enviar("POST", "pagamentovenda/desconto", new { IdVenda = idVenda, ValorEmReais = 5 }));
            // The 5,00 discount replaces the percent one: 46.66 − 5.00 = 41.66.
            Assert.AreEqual(41.66m, (decimal)desconto["valorRestante"]);
            // 41.66 − 20 = 21.66 left after the card payment.
            Assert.AreEqual(21.66m, (decimal)Dados(Enviar("POST", "pagamentovenda/adicionar", new { IdVenda = idVenda, TipoPagamento = 3, Valor = 20, Descricao = "Visa" }))["valorRestante"]);
            var dinheiro = Dados(Enviar("POST", "pagamentovenda/adicionar", new { IdVenda = idVenda, TipoPagamento = 1, Valor = 30 }));
            // 30 − 21.66 = 8.34 change.
            Assert.AreEqual(8.34m, (decimal)dinheiro["valorTroco"]);

            // Removing the sugar item leaves 27.00 + 11.83 = 38.83.
            Assert.AreEqual(38.83m, (decimal)Dados(Enviar("POST", "item-venda/excluir", new { IdVenda = idVenda, IdItem = (long)acucar["idItem"] }))["totalVenda"]);
            var retomado = Dados(Enviar("POST", "pagamentovenda/retomar", new { IdVenda = idVenda }));
            // Remaining due is 38.83 − 5.00 = 33.83; the 50 already paid gives 16.17 change.
            Assert.AreEqual(16.17m, (decimal)retomado["valorTroco"]);
            Assert.AreEqual(5.00m, (decimal)retomado["valorDesconto"]);
            // Without the cash payment, 33.83 − 20 = 13.83 is left.
            Assert.AreEqual(13.83m, (decimal)Dados(Enviar("POST", "pagamentovenda/excluir", new { IdVenda = idVenda, IdPagamentoVenda = (long)dinheiro["idPagamentoVenda"] }))["valorRestante"]);
            // The final cash payment: 20 + 50 − 33.83 = 36.17 change.
            Dados(Enviar("POST", "pagamentovenda/adicionar", new { IdVenda = idVenda, TipoPagamento = 1, Valor = 50 }));

            var detalhes = Dados(executor.Obter("venda/detalhes-para-exibicao?IdVenda=" + idVenda));
            Assert.AreEqual("R$ 38,83", (string)detalhes["valorTotal"]);
            Assert.AreEqual("R$ 36,17", (string)detalhes["valorTroco"]);
            Assert.AreEqual("Maria Silva", (string)detalhes["consumidor"]["nome"]);
            // The coffee line: 18% of 27,00 is 4,86.
            Assert.AreEqual("R$ 4,86", (string)detalhes["itens"][0]["totalIcms"]);
            // Passing an existing IdVenda reopens that sale instead of starting a new one.
            var reaberta = Dados(Enviar("POST", "venda/iniciar", new { IdVenda = idVenda }));
            Assert.AreEqual(new[] { 27.00m, 11.83m }, reaberta["itens"].Select(i => (decimal)i["valorTotal"]).ToArray());
            // The card payment and the last cash payment; the removed one is gone.
            Assert.AreEqual(2, reaberta["pagamentos"].Count());
            // The stored columns use a dot decimal, unlike the formatted details.
            Assert.AreEqual("38.83 5.00 36.17 Maria Silva", Consultar("SELECT CONCAT_WS(' ', VALOR_TOTAL, VALOR_DESCONTO_APLICADO, VALOR_TROCO, CONSUMIDOR_NOME) FROM VENDA WHERE ID = @id", idVenda));
        }

        [Test]
        public void Produto_desconhecido_desconto_acima_do_restante_e_pagamento_em_venda_encerrada_sao_recusados()
        {
            // A new sale for each test keeps this test's payments and status apart from the
            // others.
            var idVenda = (long)Dados(Enviar("POST", "venda/iniciar", new { }))["idVenda"];
            Assert.AreEqual(0, Dados(Enviar("POST", "produtos/buscar", new { IdVenda = idVenda, FiltroProduto = "arroz", Quantidade = "1" }))["itensPesquisa"].Count());
            // Product 999999 is assumed not to exist in the database.
            StringAssert.Contains("Nenhum produto encontrado", Erro(Enviar("POST", "item-venda/adicionar", new { IdVenda = idVenda, IdProduto = 999999, Quantidade = "1" })));
            Assert.AreEqual("Informe um valor válido para a quantidade.", Erro(Enviar("POST", "produtos/buscar", new { IdVenda = idVenda, FiltroProduto = "T01", Quantidade = "abc" })));

            Dados(Enviar("POST", "produtos/buscar", new { IdVenda = idVenda, FiltroProduto = "T01", Quantidade = "1" }));
            Dados(Enviar("POST", "pagamentovenda/desconto", new { IdVenda = idVenda, ValorEmReais = 1 }));
            // Pays 9,00, the full 10,00 less the 1,00 discount.
            Dados(Enviar("POST", "pagamentovenda/adicionar", new { IdVenda = idVenda, TipoPagamento = 1, Valor = 9 }));
            // Refused, the discount before it stays.
            StringAssert.Contains("percentual excede", Erro(Enviar("POST", "pagamentovenda/desconto", new { IdVenda = idVenda, ValorPercentual = 20 })));
            // retomar confirms the refused request did not change the 1,00 discount.
            Assert.AreEqual(1.00m, (decimal)Dados(Enviar("POST", "pagamentovenda/retomar", new { IdVenda = idVenda }))["valorDesconto"]);

            // Starting another sale gives up the open one, which takes no more payments.
            Dados(Enviar("POST", "venda/iniciar", new { }));
            StringAssert.Contains("não pode ser alterada", Erro(Enviar("POST", "pagamentovenda/adicionar", new { IdVenda = idVenda, TipoPagamento = 1, Valor = 5 })));
            // The abandoned sale is stored with STATUS 4.
            Assert.AreEqual("4", Consultar("SELECT STATUS FROM VENDA WHERE ID = @id", idVenda));
        }

        [Test]
        public void Lista_de_vendas_mostra_as_finalizadas_e_conta_as_pendentes_de_correcao()
        {
            var idVenda = (long)Dados(Enviar("POST", "venda/iniciar", new { }))["idVenda"];
            // 2 × 10,00 = 20,00, less 2,00, gives the 18.00 asserted below.
            Dados(Enviar("POST", "produtos/buscar", new { IdVenda = idVenda, FiltroProduto = "T01", Quantidade = "2" }));
            Dados(Enviar("POST", "pagamentovenda/desconto", new { IdVenda = idVenda, ValorEmReais = 2 }));
            // What the finalization leaves when the authority rejects the note.
            ExecutorEmExecucaoTestes.Sql(executor.conexao, "UPDATE VENDA SET STATUS = 3, STATUS_NFCE = 5, DATA_FINALIZACAO = @data, EMAIL_DESTACADO_NOTA = 'nota@cliente.test' WHERE ID = @id",
                new MySqlParameter("@data", DateTime.Now), new MySqlParameter("@id", idVenda));

            // Page 1 with 10 per page; the sale is then found by ID rather than by position.
            var lista = Dados(executor.Obter("lista-vendas/buscapaginada?Pagina=1&QuantidadeItensPorPagina=10"));
            var venda = lista["registros"].Single(v => (long)v["idVenda"] == idVenda);
            Assert.AreEqual(18.00m, (decimal)venda["valorTotal"]);
            Assert.AreEqual(2, (int)venda["situacao"]);
            // Expects this update to leave exactly one sale pending correction.
            Assert.AreEqual(1L, (long)Dados(executor.Obter("lista-vendas/total-vendas-pendentes-correcao")));
            Assert.AreEqual("nota@cliente.test", (string)Dados(executor.Obter("venda/email-destacado-nota?IdVenda=" + idVenda)));
        }

        private JObject Enviar(string metodo, string rota, object corpo)
        {
            // Any method name is accepted, so PUT routes share this helper; the body is always
            // JSON.
            var requisicao = new HttpRequestMessage(new HttpMethod(metodo), rota)
            {
                Content = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json")
            };
            // Blocks on the response and parses its body whatever the HTTP status.
            return JObject.Parse(executor.cliente.SendAsync(requisicao).Result.Content.ReadAsStringAsync().Result);
        }

        private static JToken Dados(JObject resposta) => ExecutorEmExecucaoTestes.Dados(resposta);

        private static string Erro(JObject resposta)
        {
            // Fails the test with the full response when the call unexpectedly succeeded.
            Assert.AreEqual(false, (bool)resposta["sucesso"], resposta.ToString());
            return (string)resposta["erros"][0]["mensagem"];
        }

        private string Consultar(string sql, long id = 0)
        {
            using (var conexaoMySql = new MySqlConnection(new MySqlConnectionStringBuilder(executor.conexao) { Pooling = false }.ConnectionString))
            {
                conexaoMySql.Open();
                var comando = new MySqlCommand(sql, conexaoMySql);
                comando.Parameters.AddWithValue("@id", id);
                // NULL or missing results come back as an empty string.
                return Convert.ToString(comando.ExecuteScalar());
            }
        }
    }
}

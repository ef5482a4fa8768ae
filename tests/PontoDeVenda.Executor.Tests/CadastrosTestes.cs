/*
 * Drives the executor's register routes over HTTP, on a process that an ExecutorEmExecucaoTestes
 * instance starts and stops, reading each JSON reply's sucesso/dados/erros envelope through small
 * helpers. Setup registers the company through its route, then stores a block date 30 days ahead
 * and marks onboarding complete with direct SQL; one test moves that date into the past and puts
 * it back in a finally block. Most tests first send an invalid record and compare the exact
 * validation message, then create, edit, read and delete through the routes. All tests share one
 * database and one process, so records are found by a unique name, code or abbreviation, or by
 * comparing with a total read beforehand.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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
    /// The register jobs over HTTP, on the executor started as ExecutorEmExecucaoTestes starts it: the company
    /// registered through its route as on first use, then a block date 30 days ahead stored by this test's own SQL.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class CadastrosTestes
    {
        private static readonly HttpMethod Put = HttpMethod.Put, Post = HttpMethod.Post, Delete = HttpMethod.Delete;
        /// <summary>
        /// One executor per fixture instance; Enviar uses its cliente and GuardarDataBloqueio its
        /// conexao directly, and the restart test stops it and starts it again.
        /// </summary>
        private readonly ExecutorEmExecucaoTestes executor = new ExecutorEmExecucaoTestes();

        /// <summary>
        /// Only the CNPJ varies, so one payload serves both the valid registration in setup and the
        /// rejected one in the first test.
        /// </summary>
        private static object Empresa(string cnpj) => new
        {
            razaoSocial = "Loja Teste Ltda", cnpj, inscricaoEstadual = "1234567890", codigoRegimeTributario = 1, segmento = 1,
            nome = "Ana", email = "ana@loja.test", telefone = "4133334444", celular = "41999998888",
            nomeContabilidade = "Contab", emailContabilidade = "c@contab.test", telefoneContabilidade = "4133335555",
            endereco = new { cep = 80000000, logradouro = "Rua A", numero = "10", bairro = "Centro", codigoMunicipio = 4106902, codigoEstado = 41 }
        };

        [OneTimeSetUp]
        public void Iniciar()
        {
            executor.IniciarExecutor();
            // The company must exist before GuardarDataBloqueio, whose UPDATE of EMPRESA would
            // otherwise change no row.
            Dados(Enviar(Post, "empresa", Empresa("11.222.333/0001-81")));
            GuardarDataBloqueio(DateTime.Today.AddDays(30));
        }

        [OneTimeTearDown]
        public void Parar() => executor.PararExecutor();

        [Test]
        public void Empresa_do_primeiro_uso_com_logo_e_aviso_de_bloqueio()
        {
            // Only the last digit differs from the registered CNPJ, which is enough to fail CNPJ
            // validation; the next line shows the company registered in setup is what the route
            // returns.
            Assert.AreEqual("O CNPJ informado não é válido.", Erro(Enviar(Post, "empresa", Empresa("11.222.333/0001-82"))));
            Assert.AreEqual("Loja Teste Ltda", (string)Dados(Obter("empresa"))["razaoSocial"]);
            Assert.AreEqual(false, (bool)Dados(Obter("dependencias/verificar?modulo=1"))["existemPendencias"]);
            var aviso = Obter("empresa/verificarAvisoBloqueio");
            // The warning shows 30 days left because setup stored today plus 30.
            Assert.AreEqual(true, (bool)aviso["exibirBloqueioAviso"]);
            Assert.AreEqual(30, (int)aviso["diasRestantes"]);

            var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");
            // The logo goes as the multipart field "logo"; reading it back must give the PNG type
            // and the same bytes, base64-encoded.
            Dados(Enviar(Post, "empresa/logo", new MultipartFormDataContent { { new ByteArrayContent(png), "logo", "logo.png" } }));
            var logo = Dados(Obter("empresa/logo"));
            Assert.AreEqual("image/png", (string)logo["mimeType"]);
            CollectionAssert.AreEqual(png, Convert.FromBase64String((string)logo["conteudoArquivo"]));
        }

        [Test]
        public void Produtos_cadastro_busca_e_geracao_de_codigo()
        {
            // Ids are found by description and abbreviation; First throws if UN or VENDA is
            // missing from this database, which fails the test here.
            var un = IdPor(Dados(Obter("unidades-medida")), "descricao", "UN");
            var venda = IdPor(Dados(Obter("transacao-varejo")), "abreviatura", "VENDA");
            // valorUnitario goes as text with a decimal comma.
            Func<string, string, string, object> produto = (codigo, descricao, ncm) => new
            { codigo, descricao, ncm, valorUnitario = "25,90", origem = 0, unidadeMedida = un, transacaoVarejo = venda };
            // A four-digit NCM fails the eight-digit rule; P0's description contains "teste", so
            // the total of 2 below also shows it was not saved.
            Assert.AreEqual("O código 'NCM' deve ter oito (8) números.", Erro(Enviar(Post, "produtos", produto("P0", "Sal teste", "1006"))));
            Dados(Enviar(Post, "produtos", produto("P1", "Arroz teste 5kg", "10063021")));
            Dados(Enviar(Post, "produtos", produto("P2", "Feijão teste 1kg", "07133319")));

            var lista = Dados(Obter("produtos?pagina=1&quantidadeItensPorPagina=10&tipoFiltro=4&filtro=teste"));
            Assert.AreEqual(2, (int)lista["totalProdutos"]);
            var id = IdPor(lista["produtos"], "codigo", "P1");
            Dados(Enviar(Put, "produtos/" + id, produto("P1", "Arroz tipo 1 teste", "10063021")));
            Assert.AreEqual("Arroz tipo 1 teste", (string)Dados(Obter("produtos/" + id))["descricao"]);
            Dados(Enviar(Delete, "produtos/" + id));
            // After P1 is deleted, the same filter counts only P2.
            Assert.AreEqual(1, (int)Dados(Obter("produtos?pagina=1&quantidadeItensPorPagina=10&tipoFiltro=4&filtro=teste"))["totalProdutos"]);
            Assert.AreEqual(true, (bool)Dados(Obter("produtos/existem-produtos-cadastrados")));
            Assert.That((string)Dados(Enviar(Post, "produtos/gerar-codigo-produto")), Does.Match("^[0-9]+$"));
        }

        [Test]
        public void Consumidores_cadastro_busca_e_total()
        {
            Func<string, string, object> consumidor = (documento, nome) => new { documento, nome, endereco = new { cep = "80000-000", codigoMunicipio = 4106902, codigoEstado = 41 } };
            // The total is read first, so the +2 and +1 checks hold whatever consumers earlier
            // tests left.
            var total = (long)Dados(Obter("consumidores/obter-total-consumidores"));
            // Eleven digits that are not a valid CPF are rejected as neither CPF nor CNPJ.
            Assert.AreEqual("O documento informado não é um CPF ou CNPJ válido.", Erro(Enviar(Post, "consumidores", consumidor("12345678900", "Errado"))));
            // The create reply carries the new id under idConsumidor.
            var id = (long)Dados(Enviar(Post, "consumidores", consumidor("52998224725", "Carlos Souza")))["idConsumidor"];
            // A fourteen-digit document is accepted as a CNPJ, making two new consumers.
            Dados(Enviar(Post, "consumidores", consumidor("11222333000181", "Cliente Empresa")));

            var busca = Dados(Obter("consumidores?pagina=1&quantidadeItensPorPagina=10&filtro=Carlos"));
            Assert.AreEqual(id, IdPor(busca["consumidores"], "documento", "52998224725"));
            // The edit sends the same CPF digits with punctuation; the search above matched the
            // bare form.
            Dados(Enviar(Put, "consumidores/" + id, consumidor("529.982.247-25", "Carlos S. Souza")));
            Assert.AreEqual("Carlos S. Souza", (string)Dados(Obter("consumidores/" + id))["nome"]);
            Assert.AreEqual(total + 2, (long)Dados(Obter("consumidores/obter-total-consumidores")));
            Dados(Enviar(Delete, "consumidores/" + id));
            Assert.AreEqual(total + 1, (long)Dados(Obter("consumidores/obter-total-consumidores")));
        }

        [Test]
        public void Vendedores_cadastro_com_cpf_formatado_na_edicao()
        {
            // An invalid CPF sent with punctuation gets the CPF message.
            Assert.AreEqual("O CPF informado não é válido.", Erro(Enviar(Post, "vendedores", new { nome = "Zé", cpf = "111.111.111-12" })));
            Dados(Enviar(Post, "vendedores", new { nome = "João", cpf = "529.982.247-25" }));
            Dados(Enviar(Post, "vendedores", new { nome = "Maria", cpf = "52998224725" }));
            // First throws if the seller is missing, so this also checks the create above.
            var id = IdPor(Dados(Obter("vendedores")), "nome", "João");

            Dados(Enviar(Put, "vendedores/" + id, new { nome = "João Silva", cpf = "111.444.777-35" }));
            // The edit sent a punctuated CPF; it is read back as the eleven digits only.
            Assert.AreEqual("11144477735", (string)Dados(Obter("vendedores/" + id))["cpf"]);
            Dados(Enviar(Delete, "vendedores/" + id));
            CollectionAssert.DoesNotContain(Dados(Obter("vendedores")).Select(v => (string)v["nome"]), "João Silva");
        }

        [Test]
        public void Unidades_de_medida_cadastro()
        {
            // An empty description gets the required-field message.
            Assert.AreEqual("É obrigatório informar a Descrição.", Erro(Enviar(Post, "unidades-medida", new { descricao = "" })));
            Dados(Enviar(Post, "unidades-medida", new { descricao = "KG" }));
            Dados(Enviar(Post, "unidades-medida", new { descricao = "CX" }));
            var id = IdPor(Dados(Obter("unidades-medida")), "descricao", "KG");

            Dados(Enviar(Put, "unidades-medida/" + id, new { descricao = "KGS" }));
            Assert.AreEqual("KGS", (string)Dados(Obter("unidades-medida/" + id))["descricao"]);
            Dados(Enviar(Delete, "unidades-medida/" + id));
            // The deleted unit's new description is no longer listed.
            CollectionAssert.DoesNotContain(Dados(Obter("unidades-medida")).Select(u => (string)u["descricao"]), "KGS");
        }

        [Test]
        public void Transacoes_de_varejo_cadastro()
        {
            // Sending both cst and csosn is rejected.
            Assert.AreEqual("Não é permitido informar CST e CSOSN ao mesmo tempo.",
                Erro(Enviar(Post, "transacao-varejo", new { nome = "Dupla", abreviatura = "DUP", cfop = 5102, csosn = 102, cst = 0 })));
            Dados(Enviar(Post, "transacao-varejo", new { nome = "Venda balcão", abreviatura = "VB", cfop = 5102, csosn = 102 }));
            var id = IdPor(Dados(Obter("transacao-varejo")), "abreviatura", "VB");

            Dados(Enviar(Put, "transacao-varejo/" + id, new { nome = "Venda balcão", abreviatura = "VB2", cfop = 5102, cst = 0 }));
            var editada = Dados(Obter("transacao-varejo/" + id));
            Assert.AreEqual("VB2", (string)editada["abreviatura"]);
            Assert.AreEqual(JTokenType.Null, editada["csosn"].Type);
            Dados(Enviar(Delete, "transacao-varejo/" + id));
            CollectionAssert.DoesNotContain(Dados(Obter("transacao-varejo")).Select(t => (string)t["abreviatura"]), "VB2");
        }

        [Test]
        public void Paises_e_municipios_do_estado()
        {
            Assert.AreEqual("Brasil", (string)Dados(Obter("localizacao/paises"))["paises"].First(p => (int)p["codigo"] == 1058)["nome"]);
            var municipiosDoParana = Dados(Obter("localizacao/municipios?estado=41"))["municipios"];
            // An exact count of the list returned for state code 41, and one entry found by its
            // municipality code.
            Assert.AreEqual(399, municipiosDoParana.Count());
            Assert.AreEqual("Curitiba", (string)municipiosDoParana.First(m => (int)m["codigo"] == 4106902)["nome"]);
            // Leaving out estado gives the required-field error instead of an empty list.
            Assert.AreEqual("É obrigatório informar o CodigoEstado.", Erro(Obter("localizacao/municipios")));
        }

        [Test]
        public void Configuracao_com_certificado_e_email_e_virada_para_producao()
        {
            // No other test here saves a configuration, so before this one the notifications still
            // mention CSC and the flow still reports configuration as not done.
            Assert.That(Dados(Obter("notificacoes")).Select(n => (string)n), Has.Some.Contains("CSC"));
            Assert.AreEqual(false, (bool)Dados(Obter("estado-fluxo"))["configuracao"]);
            // A new random password each run, used both to encrypt the PFX and as the form's
            // senhaCertificado.
            var senha = Guid.NewGuid().ToString("N");
            var pfx = CriarCertificadoA1(senha);
            // The same PFX with one extra character in the password gets the certificate-password
            // message.
            Assert.AreEqual("A senha informada para este certificado está incorreta", Erro(SalvarConfiguracao(pfx, senha + "x")));

            Dados(SalvarConfiguracao(pfx, senha));
            var configuracao = Dados(Obter("configuracao"));
            // After saving, the form's values are read back: idCsc as sent and the certificate by
            // its uploaded file name.
            Assert.AreEqual("000001", (string)configuracao["idCsc"]);
            Assert.AreEqual("certificado.pfx", (string)configuracao["nomeArquivoCertificado"]);
            Assert.AreEqual("loja@loja.test", (string)Dados(Obter("configuracao/email"))["emailRemetente"]);
            // Passing the route as the message names the check that failed.
            foreach (var rota in new[] { "existe-configuracao-definida", "estah-valida", "possui-certificado" })
                Assert.AreEqual(true, (bool)Dados(Obter("configuracao/" + rota)), rota);
            CollectionAssert.IsEmpty(Dados(Obter("notificacoes")));
            Assert.AreEqual(true, (bool)Dados(Obter("estado-fluxo"))["configuracao"]);

            // The saved form set tipoAmbiente to 2; the switch route changes it to 1.
            Assert.AreEqual(2, (int)Dados(Obter("configuracao/obter-ambiente"))["tipoAmbiente"]);
            Dados(Enviar(Put, "configuracao/virar-para-producao"));
            Assert.AreEqual(1, (int)Dados(Obter("configuracao/obter-ambiente"))["tipoAmbiente"]);
        }

        [Test]
        public void Tipo_de_geracao_de_codigo_portas_e_impressoras()
        {
            Dados(Enviar(Put, "configuracao/tipo-geracao-codigo-produto", new { tipoGeracaoCodigoProduto = 1 }));
            // The code generation type can be set once; a second attempt is rejected and the
            // stored 1 remains.
            StringAssert.Contains("já foi definido", Erro(Enviar(Put, "configuracao/tipo-geracao-codigo-produto", new { tipoGeracaoCodigoProduto = 0 })));
            Assert.AreEqual(1, (int)Dados(Obter("configuracao/obter-tipo-geracao-codigo-produto"))["tipoGeracaoCodigoProduto"]);
            // Ports and printers depend on the machine, so only the reply's shape is checked.
            Assert.AreEqual(JTokenType.Array, Dados(Obter("configuracao/portas-com")).Type);
            Assert.AreEqual(JTokenType.Array, Dados(Obter("configuracao/impressoras")).Type);
        }

        [Test]
        public void Cadastros_voltam_a_ficar_bloqueados_depois_da_data_de_bloqueio()
        {
            // With yesterday as the block date, diasRestantes comes out as -1.
            GuardarDataBloqueio(DateTime.Today.AddDays(-1));
            try
            {
                var lista = Obter("vendedores");
                Assert.AreEqual(false, (bool)lista["sucesso"]);
                Assert.AreEqual(true, (bool)lista["exibirBloqueioAviso"]);
                Assert.AreEqual(-1, (int)lista["diasRestantes"]);
                // A blocked route still replies with the envelope, but with no data.
                Assert.AreEqual(JTokenType.Null, lista["dados"].Type);
            }
            finally
            {
                // Restores the 30-day date even when an assertion fails, because the other tests
                // in the fixture need the routes open.
                GuardarDataBloqueio(DateTime.Today.AddDays(30));
            }
        }

        [Test]
        public void Cadastros_ficam_no_banco_depois_de_reiniciar_o_executor()
        {
            Dados(Enviar(Post, "vendedores", new { nome = "Rita Reinício", cpf = "39053344705" }));

            // A seller created before the stop must be returned by the newly started process.
            executor.PararExecutor();
            executor.IniciarProcesso();

            Assert.AreEqual("39053344705", (string)Dados(Obter("vendedores")).First(v => (string)v["nome"] == "Rita Reinício")["cpf"]);
        }

        private JObject SalvarConfiguracao(byte[] pfx, string senhaCertificado)
        {
            // tipoAmbiente 2, idCsc 000001 and the sender address are the values the configuration
            // test reads back.
            var campos = new Dictionary<string, string>
            {
                { "serie", "1" }, { "proximoNumero", "1" }, { "idCsc", "000001" }, { "csc", "CSC0123456789" }, { "tipoAmbiente", "2" },
                { "quantidadeDiasHistoricoBackup", "30" }, { "senhaCertificado", senhaCertificado }, { "formaImpressao", "0" }, { "porta", "" },
                { "marcaImpressora", "1" }, { "modeloImpressora", "1" }, { "caracteresPorLinha", "48" }, { "proxyAtivo", "false" },
                { "emailRemetente", "loja@loja.test" }, { "nomeRemetente", "Loja" }, { "servidorSmtp", "127.0.0.1" }, { "portaSmtp", "2525" },
                { "senhaSmtp", Guid.NewGuid().ToString("N") }, { "usaSsl", "false" }
            };
            var formulario = new MultipartFormDataContent();
            foreach (var campo in campos)
                formulario.Add(new StringContent(campo.Value), campo.Key);
            // The file name sent here is what comes back as nomeArquivoCertificado.
            formulario.Add(new ByteArrayContent(pfx), "certificado", "certificado.pfx");
            return Enviar(Post, "configuracao", formulario);
        }

        /// <summary>An A1 certificate of the company's CNPJ made by openssl, its password given through the environment.</summary>
        private static byte[] CriarCertificadoA1(string senha)
        {
            // Each call gets its own temporary folder, deleted in finally whether or not openssl
            // succeeds.
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                // Self-signed certificate with a 2048-bit RSA key valid for a year; -nodes writes
                // the key without encryption, and the subject's CN carries the company name and
                // the CNPJ digits.
                Openssl(pasta, senha, "req -x509 -newkey rsa:2048 -nodes -keyout chave.pem -out certificado.pem -days 365 -subj \"/CN=LOJA TESTE:11222333000181\"");
                // -passout env:SENHA_PFX reads the variable that Openssl sets; the PBE-SHA1-3DES
                // and sha1 options fix the PFX's encryption and MAC algorithms instead of leaving
                // openssl's defaults.
                Openssl(pasta, senha, "pkcs12 -export -in certificado.pem -inkey chave.pem -out certificado.pfx -passout env:SENHA_PFX -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
                return File.ReadAllBytes(Path.Combine(pasta, "certificado.pfx"));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        private static void Openssl(string pasta, string senha, string argumentos)
        {
            var inicio = new ProcessStartInfo("openssl", argumentos) { WorkingDirectory = pasta, UseShellExecute = false, RedirectStandardError = true };
            inicio.EnvironmentVariables["SENHA_PFX"] = senha;
            using (var processo = Process.Start(inicio))
            {
                // Reading stderr to the end before WaitForExit keeps a full pipe from stalling the
                // child; the text becomes the assertion message if the exit code is not 0.
                var erro = processo.StandardError.ReadToEnd();
                processo.WaitForExit();
                Assert.AreEqual(0, processo.ExitCode, erro);
            }
        }

        private void GuardarDataBloqueio(DateTime data)
        {
            // The UPDATE has no WHERE, so it sets every EMPRESA row, here the single company from
            // setup, and marks onboarding complete in the same step.
            ExecutorEmExecucaoTestes.Sql(executor.conexao, "UPDATE EMPRESA SET DATA_BLOQUEIO = @data, ONBOARDING_COMPLETO = 1", new MySqlParameter("@data", data));
        }

        private JObject Enviar(HttpMethod metodo, string rota, object corpo = null)
        {
            // A body that is already HttpContent (the multipart forms) is sent unchanged; anything
            // else is serialised to JSON, and no body at all sends an empty string.
            var conteudo = corpo as HttpContent ?? new StringContent(corpo == null ? "" : JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");
            var resposta = executor.cliente.SendAsync(new HttpRequestMessage(metodo, rota) { Content = conteudo }).Result;
            // The reply is parsed as a JSON object whatever its status code.
            return JObject.Parse(resposta.Content.ReadAsStringAsync().Result);
        }

        private JObject Obter(string rota) => executor.Obter(rota);

        private static JToken Dados(JObject resposta) => ExecutorEmExecucaoTestes.Dados(resposta);

        private static string Erro(JObject resposta)
        {
            // Fails with the whole reply as the message if the call succeeded, then returns only
            // the first error's message.
            Assert.AreEqual(false, (bool)resposta["sucesso"], resposta.ToString());
            return (string)resposta["erros"][0]["mensagem"];
        }

        /// <summary>
        /// First throws when no item has the value, which fails the test at that lookup; ids are
        /// read as long.
        /// </summary>
        private static long IdPor(JToken lista, string campo, string valor) => (long)lista.First(i => (string)i[campo] == valor)["id"];
    }
}

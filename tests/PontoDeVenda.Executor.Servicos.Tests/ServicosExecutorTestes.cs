/*
 * Drives the executor's backup, XML export, register export and product import over HTTP against
 * the host and database that AmbienteExecutor prepares once, then checks the replies against
 * database rows or files. The tests share that database and the fixed seed rows (unit UN,
 * transaction VND, product P1), and some leave rows behind that later tests can see, which is why
 * the fixture runs non-parallel. The helpers below read a reply as text, unpack a zip reply into a
 * name-to-content map, post a product file behind the fixed header, and insert authorised sales
 * directly with SQL so the export has something to find.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;
using Belririx.Core.Dominio.Servicos.Xml;
using CommonServiceLocator;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using PontoDeVenda.Executor.Sistema.Servicos;
using static PontoDeVenda.Executor.Servicos.Tests.AmbienteExecutor;

namespace PontoDeVenda.Executor.Servicos.Tests
{
    /// <summary>
    /// Backups and their restore, the XML export, the register exports and the product import,
    /// each through the executor's own routes.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class ServicosExecutorTestes
    {
        private const string Cabecalho = "Codigo|Descricao|EAN|Referencia|NCM|CEST|ValorUnitario|UnidadeMedida|TransacaoVarejo|Origem|PercentualAliquotaPersonalizada|PercentualReducaoBaseCalculoICMS\n";

        /// <summary>
        /// The backup test seeds an expired file here and expects new backups here; it sits in the
        /// test binaries' base directory, the same one the restore tool is started from.
        /// </summary>
        private static readonly string PastaBackups = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backups");

        private static string Texto(string rota)
        {
            // Blocks on the request and on the body, and never checks the status code, so error
            // replies come back as text too.
            return Cliente.GetAsync(rota).Result.Content.ReadAsStringAsync().Result;
        }

        private static Dictionary<string, string> Zip(string rota)
        {
            var resposta = Cliente.GetAsync(rota).Result;
            // Fails the test unless the reply is a zip, then reads each entry into a string keyed
            // by its path inside the archive; two entries with the same name would make
            // ToDictionary throw.
            Assert.That(resposta.Content.Headers.ContentType.MediaType, Is.EqualTo("application/zip"));
            using (var zip = new ZipArchive(new MemoryStream(resposta.Content.ReadAsByteArrayAsync().Result)))
                return zip.Entries.ToDictionary(e => e.FullName, e => new StreamReader(e.Open()).ReadToEnd());
        }

        private static JToken Importar(string conteudo)
        {
            var formulario = new MultipartFormDataContent();
            // The file goes in the multipart field "arquivo" as produtos.txt, UTF-8 encoded so
            // accented descriptions survive; the reply is parsed as JSON whether or not the import
            // succeeded.
            formulario.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(Cabecalho + conteudo)), "arquivo", "produtos.txt");
            return Json(Cliente.PostAsync("importacao/produtos", formulario).Result);
        }

        /// <summary>
        /// Inserts an authorised sale without the executor: a minimal nfeProc holding the given key
        /// and cStat 100, compressed by CompactadorDescompactador, stored in ARQUIVO and linked
        /// from VENDA; returns the new sale id.
        /// </summary>
        private static long VendaAutorizada(string chave, string dataFinalizacao)
        {
            var xml = new XmlDocument();
            xml.LoadXml("<nfeProc versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><NFe><infNFe Id=\"NFe" + chave + "\" versao=\"4.00\" /></NFe><protNFe versao=\"4.00\"><infProt><chNFe>" + chave + "</chNFe><cStat>100</cStat></infProt></protNFe></nfeProc>");
            // Both statements run on one connection, so LAST_INSERT_ID belongs to this insert, and
            // ExecuteScalar returns the SELECT's value.
            var idArquivo = Sql("INSERT INTO ARQUIVO (CONTEUDO) VALUES (@c); SELECT LAST_INSERT_ID()",
                new MySqlParameter("@c", new CompactadorDescompactador().CompactarXml(xml)));
            // Everything except the finalisation date, the key and the file id is a fixed literal;
            // the date is what the period export filters on and the key is what names the exported
            // file.
            return Convert.ToInt64(Sql("INSERT INTO VENDA (STATUS, STATUS_NFCE, AMBIENTE_EMISSAO, EMISSAO_EM_CONTINGENCIA, DATA_FINALIZACAO, VALOR_TOTAL, " +
                "REEMITIR_AUTOMATICAMENTE, TENTAR_CANCELAR_OU_INUTILIZAR, INTEGRADA, NOTA_CHAVE, NOTA_ARQUIVO_AUTORIZACAO_ID) " +
                "VALUES (3, 1, 2, 0, @d, 10, 0, 0, 0, @k, @a); SELECT LAST_INSERT_ID()",
                new MySqlParameter("@d", dataFinalizacao), new MySqlParameter("@k", chave), new MySqlParameter("@a", idArquivo)));
        }

        [Test]
        public void BackupEntraNoHistoricoTiraOsVencidosERestauraOBancoEsvaziado()
        {
            // Seeds a backup file and its history row dated ten days back so that generating a
            // backup has an expired entry to remove.
            Directory.CreateDirectory(PastaBackups);
            File.WriteAllText(Path.Combine(PastaBackups, "Backup_vencido.sql"), "");
            Sql("INSERT INTO GRAVACAO_BACKUP (DATA_INICIO, DATA_TERMINO, MENSAGEM, NOME_ARQUIVO) VALUES (NOW() - INTERVAL 10 DAY, NOW() - INTERVAL 10 DAY, 'ok', 'Backup_vencido.sql')");

            // Generating a backup is what runs the pruning, which the listing below then checks.
            Assert.That(Campo(Json(Cliente.PostAsync("backup/gerar", null).Result), "Sucesso").Value<bool>(), Is.True);

            // Three days are kept (CONFIGURACAO), so the ten-day-old backup and its file are gone; the
            // newest comes first.
            var backups = Campo(Campo(Json(Cliente.GetAsync("backup").Result), "Dados"), "Backups").ToList();
            Assert.That(backups.Select(b => Campo(b, "NomeArquivo").Value<string>()), Has.None.EqualTo("Backup_vencido.sql"));
            Assert.That(File.Exists(Path.Combine(PastaBackups, "Backup_vencido.sql")), Is.False);
            // The file named by the first listed entry must exist, because it is the one handed to
            // the restore tool.
            var arquivo = Path.Combine(PastaBackups, Campo(backups[0], "NomeArquivo").Value<string>());
            Assert.That(File.Exists(arquivo), Is.True);

            // Leaves an empty database, so the seed rows can come back only through the restore;
            // later tests in the run use the same database.
            Sql("DROP DATABASE `" + NomeBanco + "`; CREATE DATABASE `" + NomeBanco + "`");
            // COUNT(*) comes back as a long, and NUnit's numeric equality still matches it with 0.
            Assert.That(Sql("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()"), Is.EqualTo(0));

            // The restore tool is run as its user would, beside PontoDeVenda.Executor.exe; MYSQL_HOME
            // gives the client the server's option file (its socket).
            var inicio = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RestauradorBases.exe"), arquivo) { UseShellExecute = false };
            inicio.EnvironmentVariables["MYSQL_HOME"] = DiretorioMariaDb;
            // The exit code is not read; success is judged only by the seed rows coming back.
            using (var restaurador = Process.Start(inicio))
                restaurador.WaitForExit();

            // Both rows come from AmbienteExecutor's seed, so finding them shows the dump restored
            // data as well as tables.
            Assert.That(Sql("SELECT NOME FROM VENDEDOR WHERE CPF = 12345678909"), Is.EqualTo("Ana Vendedora"));
            Assert.That(Sql("SELECT DESCRICAO FROM PRODUTO WHERE CODIGO = 'P1'"), Is.EqualTo("Café torrado"));
        }

        [Test]
        public void TarefaDiariaGeraUmBackupPorDia()
        {
            // Counts only rows started today, so backups that earlier tests made today fall into
            // the baseline.
            const string deHoje = "SELECT COUNT(*) FROM GRAVACAO_BACKUP WHERE DATA_INICIO >= CURDATE()";
            // Takes the scheduled job from the global service locator and runs it directly, twice
            // in a row, without waiting for its schedule.
            var tarefa = ServiceLocator.Current.GetInstance<ServicoParaGerarBackup>();
            var antes = Convert.ToInt64(Sql(deHoje));

            tarefa.Executar();
            tarefa.Executar();

            // Two runs add one row, so the second run found today's backup and generated nothing;
            // MySQL gives the date comparison below as 1 for true.
            Assert.That(Convert.ToInt64(Sql(deHoje)), Is.EqualTo(antes + 1));
            Assert.That(Sql("SELECT DATE(DATA_ULTIMA_GERACAO_BACKUP) = CURDATE() FROM SINCRONIZACAO"), Is.EqualTo(1));
        }

        [Test]
        public void ExportaOsXmlsDasVendasAutorizadasPorIdEPorPeriodo()
        {
            const string chave1 = "35240312345678000190650010000000011000000011", chave2 = "35240312345678000190650010000000021000000021";
            // Both sales fall on the same day, one in the morning and one at 18:30, to test the
            // end of a one-day period.
            var ids = new[] { VendaAutorizada(chave1, "2024-03-05 10:00:00"), VendaAutorizada(chave2, "2024-03-05 18:30:00") };

            // The ids go comma-separated in a single Ids parameter; each file in the zip is named
            // by its sale's key plus -nfce.xml.
            var porId = Zip("exportacao-xmls/por-id?Ids=" + string.Join(",", ids));
            Assert.That(porId.Keys, Is.EquivalentTo(new[] { chave1 + "-nfce.xml", chave2 + "-nfce.xml" }));
            Assert.That(porId[chave2 + "-nfce.xml"], Does.Contain("<chNFe>" + chave2 + "</chNFe>"));

            // The final day counts whole, so the 18:30 sale is in.
            Assert.That(Zip("exportacao-xmls/por-periodo?DataInicial=05/03/2024&DataFinal=05/03/2024").Keys, Is.EquivalentTo(porId.Keys));
            // Dates are day/month/year, so 05/03/2024 above is 5 March 2024 of both sales; a
            // period with no sales gets a text message back instead of a zip.
            Assert.That(Texto("exportacao-xmls/por-periodo?DataInicial=01/01/2000&DataFinal=02/01/2000"), Does.Contain("Nenhum XML encontrado"));
            // Empty dates get a JSON failure rather than an empty zip.
            Assert.That(Campo(Json(Cliente.GetAsync("exportacao-xmls/por-periodo?DataInicial=&DataFinal=").Result), "Sucesso").Value<bool>(), Is.False);
        }

        [Test]
        public void ExportaCadastrosEmTextoEOsQuatroNumZip()
        {
            var produtos = Texto("exportacao/produtos");
            // TrimEnd drops the header's newline so only the column names have to match.
            Assert.That(produtos, Does.StartWith(Cabecalho.TrimEnd('\n')));
            // The value 12.5 is written with a decimal comma and four decimals, origin 0 as
            // "Nacional", and the unit and transaction by description and abbreviation; empty
            // fields still keep their separators.
            Assert.That(produtos, Does.Contain("P1|Café torrado|||09012100||12,5000|UN|VND|Nacional||"));
            Assert.That(Texto("exportacao/transacoesvarejo"), Does.Contain("Venda de mercadoria|VND|5102|"));
            Assert.That(Texto("exportacao/vendedores"), Does.Contain("Ana Vendedora|12345678909"));
            Assert.That(Texto("exportacao/consumidores"), Does.Contain("Bruno Consumidor|98765432100||bruno@exemplo.com||Rua A|"));

            var zip = Zip("exportacao");
            // Exactly four entries; the single-route text equals the zip entry, checked here for
            // vendedores.
            Assert.That(zip.Keys, Is.EquivalentTo(new[] { "Produtos.txt", "TransacoesVarejo.txt", "Vendedores.txt", "Consumidores.txt" }));
            Assert.That(zip["Vendedores.txt"], Is.EqualTo(Texto("exportacao/vendedores")));
        }

        [Test]
        public void ImportaAsLinhasBoasEDevolveALinhaRuim()
        {
            // Rows 1 to 3 vary the unit (UN, KG) and give the origin both as code 0 and as the
            // name "Nacional"; row 4 names transaction XYZ, which does not exist.
            var resposta = Importar(
                "I1|Arroz 5kg|7891234567895||10063021||25,90|UN|VND|0||\n" +
                "I2|Feijão 1kg|||07133399||8,50|KG|VND|0||\n" +
                "I3|Açúcar 1kg|||17019900||4,79|UN|VND|Nacional||\n" +
                "I4|Sal 1kg|||25010020||2,10|UN|XYZ|0||\n");

            Assert.That(Campo(resposta, "Sucesso").Value<bool>(), Is.True);
            var erro = Campo(resposta, "Dados").Single();
            Assert.That(Campo(erro, "LinhaArquivo").Value<int>(), Is.EqualTo(5));
            Assert.That(Campo(erro, "Identificador").Value<string>(), Is.EqualTo("I4"));
            Assert.That(Campo(erro, "Erros").Single().Value<string>(), Does.Contain("transação de varejo 'XYZ'"));
            // The good rows are saved despite the bad one: 3 of the 4 codes.
            Assert.That(Sql("SELECT COUNT(*) FROM PRODUTO WHERE CODIGO IN ('I1', 'I2', 'I3', 'I4')"), Is.EqualTo(3));
            // KG is not among the seeded units, yet I2 is saved linked to a unit described KG.
            Assert.That(Sql("SELECT U.DESCRICAO FROM PRODUTO P JOIN UNIDADE_MEDIDA U ON U.ID = P.UNIDADE_MEDIDA_ID WHERE P.CODIGO = 'I2'"), Is.EqualTo("KG"));
        }

        [Test]
        public void CadaLinhaRuimTrazSeuNumeroEMotivo()
        {
            var erros = Campo(Importar(
                "R1||||10063021||1,00|UN|VND|0||\n" +
                "R2|Origem nove|||10063021||1,00|UN|VND|9||\n" +
                "R3|NCM curto|||123||1,00|UN|VND|0||\n" +
                "P1|Código repetido|||10063021||1,00|UN|VND|0||\n"), "Dados").ToList();

            Assert.That(erros.Select(e => Campo(e, "LinhaArquivo").Value<int>()), Is.EqualTo(new[] { 2, 3, 4, 5 }));
            var mensagens = erros.Select(e => string.Join(" ", Campo(e, "Erros").Values<string>())).ToList();
            Assert.That(mensagens[0], Does.Contain("Produto sem Descrição"));
            Assert.That(mensagens[1], Does.Contain("origem de mercadoria: '9'"));
            Assert.That(mensagens[2], Does.Contain("'NCM' deve ter oito (8)"));
            // P1 is the seeded product's code, so the import reports a duplicate instead of
            // changing that product.
            Assert.That(mensagens[3], Does.Contain("Código informado já está sendo usado"));
        }

        [Test]
        public void ArquivoComColunaFaltandoNaoImportaNada()
        {
            // F2 has eleven fields instead of the header's twelve (one separator short), and that
            // rejects the whole file, so the valid F1 is not saved either.
            var resposta = Importar("F1|Bom|||10063021||1,00|UN|VND|0||\nF2|Sem uma coluna|||10063021||1,00|UN|VND|0|\n");

            Assert.That(Campo(resposta, "Sucesso").Value<bool>(), Is.False);
            Assert.That(Campo(Campo(resposta, "Erros").Single(), "Mensagem").Value<string>(), Does.Contain("separadores na linha: 3"));
            Assert.That(Sql("SELECT COUNT(*) FROM PRODUTO WHERE CODIGO IN ('F1', 'F2')"), Is.EqualTo(0));
        }
    }
}

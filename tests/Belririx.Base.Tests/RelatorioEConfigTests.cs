/*
 * Tests for a CSV report, an enum's string value, a MySQL connection string and the stored
 * configuration file. The CSV test maps LinhaTeste through LinhaTesteMap and compares the whole
 * text read from the result's Conteudo stream. The configuration test saves a BelririxConfig to
 * the file named by ARQUIVO_CONFIGURACAO beside the test assembly and checks the connection string
 * the factory then gives for "Varejo". It then overwrites that file with another serialized object
 * and expects loading to fail. Its finally block removes the file and a ".bkp" beside it, so later
 * runs start without them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Belririx.Config.Dominio;
using Belririx.Config.Enums;
using Belririx.Config.Servicos;
using Belririx.Core.Extensions;
using Belririx.EDocsPack.CSV.Relatorio;
using CsvHelper.Configuration;
using NUnit.Framework;
using Varejo.Core.Ambiente;

namespace Belririx.Base.Tests
{
    public class LinhaTeste
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
    }

    public sealed class LinhaTesteMap : ClassMap<LinhaTeste>
    {
        public LinhaTesteMap()
        {
            // Column headers come from Name, so the first header is "Código" while the property is
            // Codigo.
            Map(l => l.Codigo).Name("Código");
            Map(l => l.Nome).Name("Nome");
        }
    }

    public class RelatorioEConfigTests
    {
        [Test]
        public void RelatorioCsv_CabecalhoECadaRegistroEmSuaLinha()
        {
            var linhas = new List<LinhaTeste> { new LinhaTeste { Codigo = 1, Nome = "Arroz" }, new LinhaTeste { Codigo = 2, Nome = "Feijão" } };

            var arquivo = new GeradorRelatorioCSV().GerarRelatorio<LinhaTesteMap, LinhaTeste>(linhas, "produtos.csv");

            Assert.AreEqual("produtos.csv", arquivo.Nome);
            // Expected layout: the header row, then one row per record in list order, fields split
            // by ';' and every line, the last included, ending in CRLF.
            Assert.AreEqual("Código;Nome\r\n1;Arroz\r\n2;Feijão\r\n", new StreamReader(arquivo.Conteudo).ReadToEnd());
        }

        [Test]
        public void ValorStringDoEnum()
        {
            Assert.AreEqual("Homologação", AmbienteEmissao.Homologacao.ObterValorString());
        }

        [Test]
        public void ConnectionStringMySql()
        {
            var config = new ConfigBancoDados { TipoDoBanco = BancosSuportados.MySql, Owner = "varejo", EnderecoDoServidor = "127.0.0.1", Usuario = "pdv", Senha = "s", Porta = 3306 };

            // The test expects Owner to become Database and the server address Data Source, in
            // this order, ahead of user, password and port.
            Assert.AreEqual("Database=varejo;Data Source=127.0.0.1;User Id=pdv;Password=s;Port=3306", new InformacoesAcessoABanco(config).ConnectionString);
        }

        [Test]
        public void ArquivoDeConfiguracaoGuardadoEhLidoDeVoltaEOutroObjetoNeleEhRecusado()
        {
            var armazenador = new ArmazenadorBelririxConfig();
            var config = new BelririxConfig();
            config.ConfiguracoesBanco["Varejo"] = new ConfigBancoDados { TipoDoBanco = BancosSuportados.MySql, Owner = "varejo", EnderecoDoServidor = "127.0.0.1", Usuario = "pdv", Senha = "s", Porta = 3306 };
            var arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ArmazenadorBelririxConfig.ARQUIVO_CONFIGURACAO);
            try
            {
                armazenador.Salvar(config, true);
                Assert.AreEqual("Database=varejo;Data Source=127.0.0.1;User Id=pdv;Password=s;Port=3306",
                    new InformacoesAcessoABancoFactory().ObterInformacoesAcessoABanco("Varejo", NHibernateVersion.NH33).ConnectionString);

                // File.Create truncates the saved file, so Carregar meets a BinaryFormatter stream
                // holding an ArrayList instead of a BelririxConfig.
                using (var arquivoOutroObjeto = File.Create(arquivo))
                    new BinaryFormatter().Serialize(arquivoOutroObjeto, new ArrayList { "outro" });
                Assert.Throws<SerializationException>(() => armazenador.Carregar());
            }
            finally
            {
                // File.Delete does nothing for a missing file, so both deletes are harmless
                // whether or not Salvar wrote a ".bkp" copy.
                File.Delete(arquivo);
                File.Delete(arquivo + ".bkp");
            }
        }
    }
}

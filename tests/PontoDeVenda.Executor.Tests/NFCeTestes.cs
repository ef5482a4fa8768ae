using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder;
using Belririx.Test;
using MySql.Data.MySqlClient;
using Nancy.TinyIoc;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using PontoDeVenda.Executor.Sistema.Servicos;
using PontoDeVenda.Executor.TinyIoC;
using PontoDeVenda.Setup.Banco;
using Varejo.BancoDados.Setup;
using Varejo.Testes;

namespace PontoDeVenda.Executor.Tests
{
    /// <summary>
    /// The NFC-e jobs as a new user meets them, in order on one database, over the HTTP API of the executor
    /// started as ExecutorEmExecucaoTestes starts it, with the SEFAZ stand-in on a free port (XmlWebServices.xml
    /// rewritten to it; down until the online test starts it). The start-up jobs run by restarting the executor;
    /// the timed ones, whose timers first fire 3 to 7 minutes after the start, run once in this process through
    /// the executor's container, on the same database and stand-in.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class NFCeTestes
    {
        /// <summary>
        /// Shared by every test; it owns the started executor, its HTTP client and its connection
        /// string.
        /// </summary>
        private readonly ExecutorEmExecucaoTestes executor = new ExecutorEmExecucaoTestes();
        /// <summary>
        /// Null until IniciarSefaz runs in the online test. After that, Parar kills it if it is
        /// still running.
        /// </summary>
        private Process sefaz;
        /// <summary>
        /// Chosen once in Iniciar and written into XmlWebServices.xml before the executor starts.
        /// IniciarSefaz reuses it so the stub listens where the executor sends.
        /// </summary>
        private int portaSefaz;
        /// <summary>
        /// Built lazily by the first Executar call and then reused by the later timed-job tests.
        /// </summary>
        private TinyIoCContainer container;
        /// <summary>
        /// Sale IDs carried between the ordered tests: each is set by one test and read by later
        /// ones, so reordering or skipping a test breaks the tests that follow it.
        /// </summary>
        private long vendaNaoUtilizada, vendaContingencia, vendaPendente, vendaOnline, vendaRejeitada;

        [OneTimeSetUp]
        public void Iniciar()
        {
            var pasta = AppDomain.CurrentDomain.BaseDirectory;
            portaSefaz = PortaLivre();
            var enderecos = Path.Combine(pasta, "XmlWebServices.xml");
            File.WriteAllText(enderecos, Regex.Replace(File.ReadAllText(enderecos), @"127\.0\.0\.1:\d+", "127.0.0.1:" + portaSefaz));
            // The company, configuration and products below go through the API of the executor
            // that has just started.
            executor.IniciarExecutor();

            Dados(Post("empresa", new
            {
                RazaoSocial = "EMPRESA TESTE LTDA", Cnpj = "11222333000181", InscricaoEstadual = "111111111111", CodigoRegimeTributario = 1, Segmento = 1,
                Nome = "Ana", Email = "ana@teste.local", Telefone = "1133334444", Celular = "11999998888", NomeContabilidade = "Contábil",
                EmailContabilidade = "c@teste.local", TelefoneContabilidade = "1133335555",
                Endereco = new { Cep = 1001000, Logradouro = "RUA DAS FLORES", Numero = "100", Bairro = "CENTRO", CodigoMunicipio = 3550308, CodigoEstado = 35 }
            }));
            // Serial 1 starting at number 1, with no certificate yet; the first test depends on
            // that.
            Dados(Enviar("configuracao", Configuracao(1)));
            // Each entry is "code|description|NCM|unit price". NovaVenda refers to these products
            // by code and quantity; for example, "3|2" is two units of the 4,25 product.
            foreach (var produto in new[] { "1|PAO FRANCES|19052090|0,50", "2|REFRIGERANTE 2L|22021000|6,00", "3|LEITE 1L|04012010|4,25" })
            {
                // The price stays a comma-decimal string, as the form sends it.
                var campos = produto.Split('|');
                Dados(Post("produtos", new { Codigo = campos[0], Descricao = campos[1], NCM = campos[2], ValorUnitario = campos[3], Origem = 0, UnidadeMedida = 1, TransacaoVarejo = 1 }));
            }
        }

        [OneTimeTearDown]
        public void Parar()
        {
            // Stops the executor before killing the stub, so no request is still heading to it.
            executor.PararExecutor();
            if (sefaz != null && !sefaz.HasExited)
                sefaz.Kill();
        }

        [Test, Order(1)]
        public void Finalizar_sem_certificado_responde_o_erro_do_codigo()
        {
            // 10 × 0,50 + 2 × 6,00 + 1 × 4,25 = 21,25, paid with 25.
            vendaNaoUtilizada = NovaVenda(25m, "1|10", "2|2", "3|1");

            var resposta = Finalizar(vendaNaoUtilizada);

            // Finalizing without a certificate fails at the executor with an error code, not with
            // an emission status; the test only checks that code.
            Assert.AreEqual(80009, (int)resposta["erros"][0]["codigo"], resposta.ToString());
        }

        [Test, Order(2)]
        public void Configuracao_guarda_o_certificado_A1_enviado()
        {
            // A random password per run. The same string protects the PKCS#12 and is sent as
            // senhaCertificado, so the executor can open the file.
            var senha = Guid.NewGuid().ToString("N");
            var formulario = Configuracao(1);
            formulario.Add(new StringContent(senha), "senhaCertificado");
            // The file part is named "certificado" with a .pfx filename, next to the regular
            // configuration fields.
            formulario.Add(new ByteArrayContent(CertificadoA1(senha)), "certificado", "certificado.pfx");

            Dados(Enviar("configuracao", formulario));

            // possui-certificado confirms the upload was stored before the finalization tests rely
            // on it.
            Assert.AreEqual(true, (bool)Dados(Get("configuracao/possui-certificado")));
        }

        [Test, Order(3)]
        public void Finalizar_com_a_sefaz_fora_emite_em_contingencia()
        {
            // The stub is not running yet, so a finalization that would go online ends with status
            // 2 here; the sale refused in the first test now finalizes too.
            Assert.AreEqual(2, (int)Dados(Finalizar(vendaNaoUtilizada))["statusEmissao"]);
            vendaPendente = NovaVenda(30m, "2|3", "3|2", "1|4");
            Assert.AreEqual(2, (int)Dados(Finalizar(vendaPendente))["statusEmissao"]);

            // The contingency finalization creates a new VENDA row whose VENDA_ORIGEM_ID points at
            // the finalized sale; the later tests use that new row.
            vendaContingencia = Convert.ToInt64(Sql("SELECT ID FROM VENDA WHERE VENDA_ORIGEM_ID = " + vendaNaoUtilizada));
            // Character 34 of the key is the position the assertion message names.
            var nota = Dados(Get("venda/detalhes-para-exibicao?IdVenda=" + vendaContingencia))["nota"];
            Assert.AreEqual('9', ((string)nota["chave"])[34], "tpEmis da chave");
        }

        [Test, Order(4)]
        public void Finalizar_online_autoriza_e_guarda_o_nfeProc()
        {
            // From here on the stub answers on portaSefaz, so finalizations go online until the
            // printer test kills it.
            IniciarSefaz();
            vendaOnline = NovaVenda(20m, "3|2", "2|1", "1|6");

            // Status 1, where the earlier contingency cases returned 2.
            Assert.AreEqual(1, (int)Dados(Finalizar(vendaOnline))["statusEmissao"]);

            // The authorization XML is stored gzip-compressed in ARQUIVO; XmlArmazenado resolves
            // the ID through this subquery.
            var xml = XmlArmazenado("SELECT NOTA_ARQUIVO_AUTORIZACAO_ID FROM VENDA WHERE ID = " + vendaOnline);
            StringAssert.StartsWith("<nfeProc", xml);
            StringAssert.Contains("<cStat>100</cStat>", xml);
            // 2 × 4,25 + 1 × 6,00 + 6 × 0,50 = 8,50 + 6,00 + 3,00 = 17.50, written with a dot in
            // the XML.
            StringAssert.Contains("<vNF>17.50</vNF>", xml);
        }

        [Test, Order(5)]
        public void Detalhes_mostram_a_autorizacao()
        {
            var detalhes = Dados(Get("venda/detalhes-para-exibicao?IdVenda=" + vendaOnline));

            Assert.AreEqual("Autorizada", (string)detalhes["situacao"]);
            StringAssert.IsMatch("^[0-9]{15}$", (string)detalhes["nota"]["numeroProtocoloAutorizacao"]);
            // The consultation URL must carry the note's own key after "qrcode?p=".
            StringAssert.Contains("qrcode?p=" + detalhes["nota"]["chave"], (string)detalhes["nota"]["urlConsultaNfce"]);
        }

        [Test, Order(6)]
        public void Reenviar_da_lista_autoriza_a_nota_em_contingencia()
        {
            // Resending the contingency note now that the stub is up; the response carries the
            // SEFAZ code directly.
            var resposta = Dados(Post("lista-vendas/reenviar", new { IdVenda = vendaContingencia }));

            Assert.AreEqual(100, (int)resposta["codigoSEFAZ"], resposta.ToString());
            Assert.AreEqual("Autorizada", (string)Dados(Get("venda/detalhes-para-exibicao?IdVenda=" + vendaContingencia))["situacao"]);
        }

        [Test, Order(7)]
        public void Numero_ja_autorizado_volta_rejeitado_pela_sefaz()
        {
            // Reusing the number of the authorized note as the next number makes the following
            // note repeat it.
            var numero = Convert.ToInt32(Sql("SELECT NOTA_NUMERO FROM VENDA WHERE ID = " + vendaOnline));
            // Configuracao(numero) resets every other field to its default, so the certificate
            // stays as uploaded and is not resent.
            Dados(Enviar("configuracao", Configuracao(numero)));
            vendaRejeitada = NovaVenda(10m, "1|2", "2|1");

            Finalizar(vendaRejeitada);

            // No status is asserted. The rejection is checked through the reason row recorded for
            // the sale.
            StringAssert.StartsWith("Código SEFAZ: 539.", (string)Sql("SELECT MOTIVO FROM MOTIVO_NAO_AUTORIZACAO WHERE VENDA_ID = " + vendaRejeitada));
        }

        [Test, Order(8)]
        public void Cancelar_venda_autorizada_e_de_novo()
        {
            // Cancels the online sale; the same sale is canceled again right after to check the
            // refusal.
            Assert.AreEqual(true, (bool)Dados(Post("venda/cancelar", new { IdVenda = vendaOnline, Motivo = "Cliente desistiu da compra" }))["sucesso"]);

            var segunda = Dados(Post("venda/cancelar", new { IdVenda = vendaOnline, Motivo = "Cliente desistiu da compra" }));

            // After the first cancel the sale is no longer authorized, so the second call is
            // refused with this message.
            Assert.AreEqual("Somente vendas com a nota autorizada podem ser canceladas.", (string)segunda["mensagem"]);
            StringAssert.Contains("<cStat>135</cStat>", XmlArmazenado("SELECT ARQUIVO_XML_ID FROM CANCELAMENTO WHERE VENDA_ID = " + vendaOnline));
            StringAssert.IsMatch("^[0-9]{15}$", Sql("SELECT PROTOCOLO FROM CANCELAMENTO WHERE VENDA_ID = " + vendaOnline).ToString());
        }

        [Test, Order(9)]
        public void Cancelar_pela_lista_de_vendas()
        {
            Dados(Post("lista-vendas/cancelar", new { IdVenda = vendaContingencia, Motivo = "Produto com defeito na entrega" }));

            Assert.AreEqual("Cancelada", (string)Dados(Get("venda/detalhes-para-exibicao?IdVenda=" + vendaContingencia))["situacao"]);
        }

        [Test, Order(10)]
        public void Cancelar_ou_inutilizar_venda_cuja_nota_falhou()
        {
            var resposta = Dados(Post("lista-vendas/cancelar-inutilizar", new { IdVenda = vendaNaoUtilizada }));

            Assert.AreEqual("Numeração da nota inutilizada com sucesso.", (string)resposta);
            Assert.AreEqual("Inutilizada", (string)Dados(Get("venda/detalhes-para-exibicao?IdVenda=" + vendaNaoUtilizada))["situacao"]);
        }

        [Test, Order(11)]
        public void Inutilizacao_de_faixa_e_historico_paginado()
        {
            // Numbers 50 to 52 of series 1 are voided; the stub homologates this range.
            Assert.AreEqual(true, (bool)Dados(Post("inutilizacao", new { Serie = 1, NumeracaoInicio = 50, NumeracaoFim = 52, Motivo = "Numeração pulada na configuração" }))["homologada"]);

            // Start above end (60 to 55): the request is still recorded, but not homologated.
            var invertida = Dados(Post("inutilizacao", new { Serie = 1, NumeracaoInicio = 60, NumeracaoFim = 55, Motivo = "Numeração pulada na configuração" }));

            Assert.AreEqual(false, (bool)invertida["homologada"]);
            StringAssert.StartsWith("Código SEFAZ: 225.", (string)invertida["motivoFalhaHomologacao"]);
            // Three records in total, two per page, so page 2 holds just one.
            var pagina = Dados(Get("inutilizacao?Pagina=2&QuantidadeRegistrosPorPagina=2"));
            Assert.AreEqual(3, (int)pagina["totalRegistros"]);
            Assert.AreEqual(1, ((JArray)pagina["inutilizacoes"]).Count);
        }

        [Test, Order(12)]
        public void Servico_de_inicio_agenda_as_notas_em_processamento()
        {
            // The start-up jobs only run when the executor starts, hence the restart.
            Reiniciar();

            // The job works after the executor answers, so the flag is polled instead of read
            // once.
            Assert.IsTrue(Aguardar(() => Convert.ToBoolean(Sql("SELECT TENTAR_CANCELAR_OU_INUTILIZAR FROM VENDA WHERE ID = " + vendaPendente))));
        }

        [Test, Order(13)]
        public void Servico_periodico_inutiliza_o_numero_das_vendas_que_falharam()
        {
            // Runs the timed job now instead of waiting minutes for its timer; it acts on the sale
            // that the previous test flagged.
            Executar<ServicoParaCancelarOuInutilizarVendasQueFalharam>();

            Assert.AreEqual("Inutilizada", (string)Dados(Get("venda/detalhes-para-exibicao?IdVenda=" + vendaPendente))["situacao"]);
        }

        [Test, Order(14)]
        public void Servico_periodico_reenvia_as_notas_emitidas_em_contingencia()
        {
            // Read before the job runs: the rejected sale's contingency copy, found through
            // VENDA_ORIGEM_ID.
            var duplicada = Sql("SELECT ID FROM VENDA WHERE VENDA_ORIGEM_ID = " + vendaRejeitada);

            Executar<ServicoParaReenviarNotasEmitidasEmContingencia>();

            Assert.AreEqual("Autorizada", (string)Dados(Get("venda/detalhes-para-exibicao?IdVenda=" + duplicada))["situacao"]);
        }

        [Test, Order(15)]
        public void Servico_de_inicio_corrige_venda_cancelada_sem_protocolo()
        {
            // Saved so the restored value can be compared with it.
            var protocolo = Sql("SELECT NOTA_NUMERO_PROTOCOLO FROM VENDA WHERE ID = " + vendaOnline);
            // Clears the protocol and authorization time of the canceled sale, leaving the state
            // the start-up job corrects.
            Sql("UPDATE VENDA SET NOTA_NUMERO_PROTOCOLO = NULL, NOTA_DATA_HORA_AUTORIZACAO = NULL WHERE ID = " + vendaOnline);

            // A restart runs the start-up jobs against the altered row.
            Reiniciar();

            // Object.Equals compares the boxed values read from MySQL, so the job must write back
            // the same protocol.
            Assert.IsTrue(Aguardar(() => protocolo.Equals(Sql("SELECT NOTA_NUMERO_PROTOCOLO FROM VENDA WHERE ID = " + vendaOnline))));
        }

        [Test, Order(16)]
        public void Finalizar_com_o_email_do_consumidor_agenda_a_mensagem_que_o_servico_temporizado_envia()
        {
            // Belririx.Test's SMTP server on its default port 25 (the executor's settings name no PortaServidorSmtp).
            var smtp = new SMTPServerStarter();
            smtp.Start();
            try
            {
                // ProximoNumero keeps the number the executor has reached, so this reconfiguration
                // does not reuse an authorized number.
                Dados(Enviar("configuracao", Configuracao(ProximoNumero(),
                    "emailRemetente=loja@teste.local", "nomeRemetente=Loja", "servidorSmtp=127.0.0.1", "portaSmtp=25", "senhaSmtp=segredo")));
                // The consumer's municipality code is 4113700, which lands in the emitted XML and
                // in the VENDA row below.
                var idConsumidor = (long)Dados(Post("consumidores", new
                {
                    Documento = "52998224725", Nome = "Maria Silva", Email = "maria@cliente.test",
                    Endereco = new { Logradouro = "Rua B", Numero = "2", Bairro = "Centro", Cep = "86010000", CodigoMunicipio = 4113700, CodigoEstado = 41 }
                }))["idConsumidor"];
                var venda = NovaVenda(5m, "1|4");
                Dados(Post("venda/definir-consumidor", new { IdVenda = venda, IdConsumidor = idConsumidor }));

                // Status 1 means the stub is still up at this point; it is killed only in the next
                // test.
                Assert.AreEqual(1, (int)Dados(Finalizar(venda))["statusEmissao"]);
                Assert.AreEqual("Londrina 4113700", Sql("SELECT CONCAT(CONSUMIDOR_NOME_MUNICIPIO, ' ', CONSUMIDOR_CODIGO_MUNICIPIO) FROM VENDA WHERE ID = " + venda));
                // Finalizing schedules the e-mail with STATUS 1; the timed job is expected to move
                // it to 2.
                Assert.AreEqual("maria@cliente.test 1", Sql("SELECT CONCAT(DESTINATARIO, ' ', STATUS) FROM AGENDAMENTO_EMAIL_NFCE WHERE VENDA_ID = " + venda));

                // Runs the mail job once; it sends through the SMTP settings configured above.
                Executar<ServicoParaEnviarEmailsNFCe>();

                var chave = (string)Sql("SELECT NOTA_CHAVE FROM VENDA WHERE ID = " + venda);
                // The key identifies this sale's message among whatever else the SMTP server has
                // received.
                Assert.IsTrue(Aguardar(() => smtp.Messages.Any(m => m.Contains(chave))), "o servidor SMTP não recebeu a mensagem");
                var mensagem = smtp.Messages.Single(m => m.Contains(chave));
                StringAssert.Contains("To: maria@cliente.test", mensagem);
                // Anexo finds each attachment by its filename, the key followed by "-nfce.xml" or
                // ".pdf".
                StringAssert.StartsWith("<nfeProc", Anexo(mensagem, chave + "-nfce.xml"));
                StringAssert.Contains("<cMun>4113700</cMun><xMun>Londrina</xMun>", Anexo(mensagem, chave + "-nfce.xml"));
                StringAssert.StartsWith("%PDF", Anexo(mensagem, chave + ".pdf"));
                // The schedule row ends in status 2 after the send.
                Assert.AreEqual(2, Convert.ToInt32(Sql("SELECT STATUS FROM AGENDAMENTO_EMAIL_NFCE WHERE VENDA_ID = " + venda)));
            }
            finally
            {
                smtp.Stop();
            }
        }

        [Test, Order(17)]
        public void Finalizar_com_impressora_de_rede_configurada_imprime_o_cupom_e_em_contingencia_duas_vias()
        {
            // Counting this sequence in the received bytes counts printed coupons.
            const string corte = "\x1D\x56\x42\x01";
            using (var impressora = new ImpressoraDeRede())
            {
                Dados(Enviar("configuracao", Configuracao(ProximoNumero(), "formaImpressao=1", "impressoraSelecionada=" + impressora.Endereco,
                    "caracteresPorLinha=48", "marcaImpressora=1", "marcaCustomImpressora=Genérica", "modeloImpressora=1", "modeloCustomImpressora=ESC/POS")));

                // 3 × 0,50 + 2 × 6,00 = 13,50, the total asserted on the coupon.
                var online = Dados(Finalizar(NovaVenda(15m, "1|3", "2|2")));

                Assert.AreEqual(1, (int)online["statusEmissao"]);
                CollectionAssert.IsEmpty(online["observacoes"] ?? new JArray(), online.ToString());
                // Printing runs after the response, so the test waits for the single coupon.
                Assert.IsTrue(Aguardar(() => Contar(impressora.Recebido, corte) == 1), impressora.Recebido);
                StringAssert.Contains("PAO FRANCES", impressora.Recebido);
                StringAssert.Contains("REFRIGERANTE 2L", impressora.Recebido);
                StringAssert.Contains("13,50", impressora.Recebido);

                // From here on the stub stays down; later finalizations cannot go online.
                sefaz.Kill();
                sefaz.WaitForExit();
                // Status 2 for a contingency emission, made after the process has surely exited.
                Assert.AreEqual(2, (int)Dados(Finalizar(NovaVenda(5m, "3|1")))["statusEmissao"]);

                // 1 online coupon plus 2 contingency copies gives 3 in total.
                Assert.IsTrue(Aguardar(() => Contar(impressora.Recebido, corte) == 3), impressora.Recebido);
                // The homologation notice stands in place of the contingency one (layout rule).
                var contingencia = impressora.Recebido.Substring(impressora.Recebido.IndexOf(corte) + corte.Length);
                // Everything after the first separator belongs to the two contingency copies, so
                // the single item appears twice.
                Assert.AreEqual(2, Contar(contingencia, "LEITE 1L"));
                StringAssert.Contains("4,25", contingencia);
                StringAssert.Contains("Via Estabelecimento", contingencia);
            }
        }

        [Test, Order(18)]
        public void Finalizar_com_impressora_do_sistema_escolhida_pelo_nome_imprime_o_cupom_nela()
        {
            // The printer list must offer "PDF" before it can be chosen by name.
            CollectionAssert.Contains(Dados(Get("configuracao/impressoras")).Values<string>().ToList(), "PDF");
            Dados(Enviar("configuracao", Configuracao(ProximoNumero(), "formaImpressao=1", "impressoraSelecionada=PDF", "caracteresPorLinha=48",
                "marcaImpressora=1", "marcaCustomImpressora=Genérica", "modeloImpressora=1", "modeloCustomImpressora=ESC/POS")));
            // A snapshot of existing prints, so only prints from this finalization are compared.
            var anteriores = ImpressoraPdf.Impressos();

            Dados(Finalizar(NovaVenda(10m, "2|1")));

            var texto = "";
            // texto is assigned inside the lambda, so a failure message shows the last text read.
            Assert.IsTrue(Aguardar(() => (texto = ImpressoraPdf.TextoDosNovos(anteriores)).Contains("REFRIGERANTE 2L")), texto);
            StringAssert.Contains("6,00", texto);
        }

        private long NovaVenda(decimal pagamento, params string[] itens)
        {
            // An empty body starts a new sale; the response carries its ID.
            var idVenda = (long)Dados(Post("venda/iniciar", new { }))["idVenda"];
            // Each item is "code|quantity" and is added through produtos/buscar, as when typing a
            // code.
            foreach (var item in itens)
                Dados(Post("produtos/buscar", new { IdVenda = idVenda, FiltroProduto = item.Split('|')[0], Quantidade = item.Split('|')[1] }));
            // One cash payment; TipoPagamento 1 is the same type used throughout these tests.
            Dados(Post("pagamentovenda/adicionar", new { IdVenda = idVenda, Valor = pagamento, TipoPagamento = 1 }));
            return idVenda;
        }

        private JObject Finalizar(long idVenda)
        {
            // Returns the raw response without Dados, so tests can read either the error list or
            // the data.
            return Post("venda/finalizar", new { IdVenda = idVenda });
        }

        /// <summary>The form of the configuration page; the fields given replace or add to the defaults.</summary>
        private static MultipartFormDataContent Configuracao(int proximoNumero, params string[] campos)
        {
            // The default fields are dropped where a given field has the same key before the given
            // ones are appended, so "formaImpressao=1" replaces "formaImpressao=0". The value is
            // everything after the first '=', so values may contain '='.
            var formulario = new MultipartFormDataContent();
            foreach (var campo in new[] { "serie=1", "proximoNumero=" + proximoNumero, "idCsc=000001", "csc=0123456789ABCDEF0123456789ABCDEF0123",
                "tipoAmbiente=2", "quantidadeDiasHistoricoBackup=5", "formaImpressao=0", "proxyAtivo=false" }
                .Where(c => !campos.Any(o => o.Split('=')[0] == c.Split('=')[0])).Concat(campos))
                formulario.Add(new StringContent(campo.Substring(campo.IndexOf('=') + 1)), campo.Split('=')[0]);
            return formulario;
        }

        /// <summary>
        /// Reads the number the executor will use next, straight from CONFIGURACAO.
        /// </summary>
        private int ProximoNumero() => Convert.ToInt32(Sql("SELECT PROXIMO_NUMERO FROM CONFIGURACAO"));

        /// <summary>The decoded content of the named base64 attachment of a MIME message.</summary>
        private static string Anexo(string mensagem, string nome)
        {
            // The content starts after the first blank line that follows the filename, so the
            // message must use "\n\n" line breaks there. It ends at the next "--" boundary.
            var inicio = mensagem.IndexOf("\n\n", mensagem.IndexOf(nome)) + 2;
            // The base64 text may contain line breaks.
            return Encoding.UTF8.GetString(Convert.FromBase64String(mensagem.Substring(inicio, mensagem.IndexOf("--", inicio) - inicio)));
        }

        /// <summary>
        /// Each removal shortens the text by trecho.Length; for example, "abab" minus "ab" loses 4
        /// characters, giving 4 / 2 = 2.
        /// </summary>
        private static int Contar(string texto, string trecho) => (texto.Length - texto.Replace(trecho, "").Length) / trecho.Length;

        /// <summary>A network printer: a TCP listener on 127.0.0.1 that keeps the bytes of every connection.</summary>
        private class ImpressoraDeRede : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system assign a free port, read back by Endereco.
            /// </summary>
            private readonly TcpListener ouvinte = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Written by the accepting task and read by Recebido, always under a lock on this same
            /// stream.
            /// </summary>
            private readonly MemoryStream recebido = new MemoryStream();

            public ImpressoraDeRede()
            {
                ouvinte.Start();
                // A background loop: connections are accepted one at a time, each read to its end
                // and appended to the same stream.
                Task.Run(() =>
                {
                    while (true)
                        using (var cliente = ouvinte.AcceptTcpClient())
                        {
                            var buffer = new byte[4096];
                            int lidos;
                            // Read returns 0 when the executor closes the connection, which ends
                            // that print job.
                            while ((lidos = cliente.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                                lock (recebido)
                                    recebido.Write(buffer, 0, lidos);
                        }
                });
            }

            /// <summary>
            /// Valid only after Start, which runs in the constructor.
            /// </summary>
            public string Endereco => "127.0.0.1:" + ((IPEndPoint)ouvinte.LocalEndpoint).Port;

            public string Recebido
            {
                // All bytes received so far, decoded with code page 860.
                get { lock (recebido) return Encoding.GetEncoding(860).GetString(recebido.ToArray()); }
            }

            /// <summary>
            /// Stops the listener; the accept loop stops getting connections after this.
            /// </summary>
            public void Dispose() => ouvinte.Stop();
        }

        /// <summary>A self-signed e-CNPJ of the company (subject ending in ":CNPJ"), as PKCS#12 under the given password.</summary>
        private static byte[] CertificadoA1(string senha)
        {
            // A fresh 1024-bit RSA key on every call, so no key material lives in the test.
            var geradorChaves = new RsaKeyPairGenerator();
            geradorChaves.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            var chaves = geradorChaves.GenerateKeyPair();
            var gerador = new X509V3CertificateGenerator();
            // Issuer and subject are the same name, making the certificate self-signed; the name
            // ends with the company CNPJ set in Iniciar.
            gerador.SetSerialNumber(BigInteger.One);
            gerador.SetIssuerDN(new X509Name("CN=EMPRESA TESTE:11222333000181"));
            gerador.SetSubjectDN(new X509Name("CN=EMPRESA TESTE:11222333000181"));
            // Valid from a day before now to a day after, so the executor's clock accepts it.
            gerador.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gerador.SetNotAfter(DateTime.UtcNow.AddDays(1));
            gerador.SetPublicKey(chaves.Public);
            // The single key entry is aliased "teste" and carries the certificate signed by its
            // own private key.
            var pkcs12 = new Pkcs12StoreBuilder().Build();
            pkcs12.SetKeyEntry("teste", new AsymmetricKeyEntry(chaves.Private),
                new[] { new X509CertificateEntry(gerador.Generate(new Asn1SignatureFactory("SHA256WITHRSA", chaves.Private))) });
            using (var pfx = new MemoryStream())
            {
                // The password protects the PKCS#12 written into memory.
                pkcs12.Save(pfx, senha.ToCharArray(), new SecureRandom());
                return pfx.ToArray();
            }
        }

        private void IniciarSefaz()
        {
            // The stub executable ships next to the test binaries.
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SefazStub.exe");
            // It runs under mono with the free port as its only argument; standard output is
            // redirected so it can be read below.
            sefaz = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + portaSefaz) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the stub writes its first line.
            sefaz.StandardOutput.ReadLine();
        }

        private void Reiniciar()
        {
            // PararExecutor followed by IniciarProcesso restarts the process on the same database
            // and endpoint file.
            executor.PararExecutor();
            executor.IniciarProcesso();
        }

        /// <summary>The start-up jobs run just after the executor answers: waits up to 30 s for their effect.</summary>
        private static bool Aguardar(Func<bool> condicao)
        {
            // Polls every 300 ms for at most 30 seconds.
            var limite = DateTime.Now.AddSeconds(30);
            while (!condicao() && DateTime.Now < limite)
                Thread.Sleep(300);
            // Evaluates the condition once more, so a condition that turns true at the deadline
            // still passes.
            return condicao();
        }

        /// <summary>The job once, resolved from the executor's container in this process.</summary>
        private void Executar<T>() where T : class, IServicoGenerico
        {
            // NHibernate mappings are initialized before the container is installed, once per
            // fixture.
            if (container == null)
            {
                InicializadorNHibernate.Inicializar(new AssembliesMapeamentoPontoDeVenda());
                container = new TinyIoCContainer();
                TinyIoCInstaller.Instalar(container);
            }
            // Resolves a new job and runs one pass synchronously on this process's own connection.
            container.Resolve<T>().Executar();
        }

        private string XmlArmazenado(string sqlIdArquivo)
        {
            // The subquery picks the file ID; the scalar is the gzip-compressed content bytes.
            var conteudo = (byte[])Sql("SELECT CONTEUDO FROM ARQUIVO WHERE ID = (" + sqlIdArquivo + ")");
            using (var leitor = new StreamReader(new GZipStream(new MemoryStream(conteudo), CompressionMode.Decompress)))
                return leitor.ReadToEnd();
        }

        private JObject Post(string rota, object corpo)
        {
            // The anonymous object is serialized as a JSON body.
            return Enviar(rota, new StringContent(JObject.FromObject(corpo).ToString(), Encoding.UTF8, "application/json"));
        }

        private JObject Enviar(string rota, HttpContent conteudo)
        {
            // Blocks on the result and parses the body whatever the HTTP status, so error
            // responses still reach the caller as JSON.
            return JObject.Parse(executor.cliente.PostAsync(rota, conteudo).Result.Content.ReadAsStringAsync().Result);
        }

        private JObject Get(string rota) => executor.Obter(rota);

        private static JToken Dados(JObject resposta) => ExecutorEmExecucaoTestes.Dados(resposta);

        private object Sql(string sql)
        {
            // Pooling is off, so each query opens and closes a real connection.
            using (var conexaoMySql = new MySqlConnection(new MySqlConnectionStringBuilder(executor.conexao) { Pooling = false }.ConnectionString))
            {
                conexaoMySql.Open();
                // First column of the first row; null when there are no rows, and DBNull when the
                // value is NULL.
                return new MySqlCommand(sql, conexaoMySql).ExecuteScalar();
            }
        }

        private static int PortaLivre()
        {
            // Binds to port 0, reads the port the system picked, then frees it for the stub.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return porta;
        }
    }
}

/*
 * Runs end-to-end tests against the print service host, started on a free loopback port, with a
 * fake network printer and a configuration file that points at that printer and at a fresh output
 * folder. The configuration is written before the host is started, and one test reads it back.
 * Each test sends a job the way a client would and then checks a visible result: bytes the fake
 * printer queued, a PDF in the folder, a file in the base directory, text from ImpressoraPdf, or
 * an Error event in the in-memory log. The log, the printer queue and the folder are shared by all
 * tests.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Belririx.Core.Dominio.Servicos.Xml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net.Appender;
using log4net.Config;
using NUnit.Framework;
using PrintService.Dominio.Configuracao;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Enum;
using PrintService.Dominio.Factory;
using PrintService.Dominio.Servico;
using PrintService.Host;
using PrintService.Impressao.Solicitador;
using PrintService.ImpressaoGDI.Comunicador;
using PrintService.ImpressaoGDI.Dispositivo;
using PrintService.ImpressaoGDI.Formatador;
using Varejo.Testes;

namespace PrintService.Tests
{
    /// <summary>
    /// The print service's jobs through its host over HTTP, as its clients send them: a thermal receipt reaching a
    /// network printer, a template sent by the update call used for a page saved as PDF in the configured folder, an
    /// update package's files copied into the service's folder, an A4 (GDI) document printed on the system's printer it
    /// names (the CUPS queue PDF); and the two mistakes it logs (an unknown template, a printer that does not answer).
    /// Plus the receipt PDF.
    /// </summary>
    public class TrabalhosImpressaoTests
    {
        /// <summary>
        /// Keeps every logged event in memory so AguardarErroNoLog can search the Error messages.
        /// </summary>
        private readonly MemoryAppender log = new MemoryAppender();
        /// <summary>
        /// Each item holds all the bytes one connection sent to the fake printer; a test takes one
        /// with a timeout.
        /// </summary>
        private readonly BlockingCollection<byte[]> recebidosImpressora = new BlockingCollection<byte[]>();
        /// <summary>
        /// Bound to port 0, so the system picks the port, which setup then writes into
        /// NomeImpressora.
        /// </summary>
        private TcpListener impressoraDeRede;
        private InicializadorPrintService host;
        /// <summary>
        /// The "host:port" address every client call in the tests is sent to.
        /// </summary>
        private string servico;
        /// <summary>
        /// A unique folder per run, which teardown deletes with everything in it.
        /// </summary>
        private string pasta;

        [OneTimeSetUp]
        public void IniciarPrintService()
        {
            // Sends log4net's root output to the memory appender.
            BasicConfigurator.Configure(log);
            // Makes sure TEMP is defined and equals the temp path, even on systems that rely on
            // other variables.
            Environment.SetEnvironmentVariable("TEMP", Path.GetTempPath());
            impressoraDeRede = new TcpListener(IPAddress.Loopback, 0);
            impressoraDeRede.Start();
            // Serves one connection at a time for the life of the fixture, so one queued item
            // means one connection.
            Task.Run(() =>
            {
                while (true)
                    using (var cliente = impressoraDeRede.AcceptTcpClient())
                    using (var memoria = new MemoryStream())
                    {
                        // CopyTo returns only when the sender closes its side, so a job is queued
                        // only once it is complete.
                        cliente.GetStream().CopyTo(memoria);
                        recebidosImpressora.Add(memoria.ToArray());
                    }
            });

            // The "N" format gives 32 hex digits with no hyphens, which is safe in a folder name.
            pasta = Path.Combine(Path.GetTempPath(), "printservice-teste-" + Guid.NewGuid().ToString("N"));
            // Sets network-printer mode with the fake listener's port, the output folder, and
            // queue credentials that ServidorDaFilaEhLidoDoArquivoDeConfiguracoes checks.
            new LeitorEscritorConfiguracoesPrintService(new Serializador(), new Deserializador()).GravarConfiguracoes(new ConfiguracoesPrintService
            {
                ModoDeComunicacaoComImpressora = ModosDeComunicacaoImpressora.TransmissaoParaImpressoraDeRede,
                NomeImpressora = "127.0.0.1:" + ((IPEndPoint)impressoraDeRede.LocalEndpoint).Port,
                Pasta = pasta,
                ConfiguracaoRabbitMq = { ConfiguracaoServidorRabbitMq = { Usuario = "fila", Senha = "senha-da-fila" } }
            });

            servico = "127.0.0.1:" + PortaLivre();
            host = new InicializadorPrintService();
            // The host takes a base URL, so the address gets a scheme and a trailing slash.
            host.Iniciar("http://" + servico + "/");
        }

        [OneTimeTearDown]
        public void PararPrintService()
        {
            host.Parar();
            impressoraDeRede.Stop();
            if (Directory.Exists(pasta))
                Directory.Delete(pasta, true);
        }

        /// <summary>
        /// Binds to port 0, reads the port it was given, and releases it, so nothing is listening
        /// there on return. It supplies both the host's port and a printer address that nothing
        /// answers.
        /// </summary>
        private static int PortaLivre()
        {
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return porta;
        }

        /// <summary>
        /// Polls every 50 ms for up to 20 s and returns without failing on timeout, leaving the
        /// caller's asserts to fail. It then waits 200 ms more in every case, so the worst case is
        /// about 20.2 s.
        /// </summary>
        private static void Aguardar(Func<bool> condicao)
        {
            var limite = DateTime.Now.AddSeconds(20);
            while (!condicao() && DateTime.Now < limite)
                Thread.Sleep(50);
            Thread.Sleep(200);
        }

        /// <summary>
        /// Returns the first Error message that contains the fragment, or null if none shows up
        /// within Aguardar's limit.
        /// </summary>
        private string AguardarErroNoLog(string trecho)
        {
            Func<string> erro = () => log.GetEvents().Where(e => e.Level == log4net.Core.Level.Error)
                .Select(e => e.RenderedMessage).FirstOrDefault(m => m.Contains(trecho));
            Aguardar(() => erro() != null);
            return erro();
        }

        [Test]
        public void CupomTermicoComDuasVias_ChegaAImpressoraDeRedePeloPrintService()
        {
            // Registers the layout in a store keyed by the data type, which the A4 test also
            // registers into.
            ArmazemLayoutsDeImpressao<DadosCupom>.RegistrarLayoutImpressao(new LayoutCupom());
            var documento = new ImpressoraCupomFactory().ObterPara(TipoImpressora.PrintServiceImpressaoTermica, servico)
                .ObterImpressora<DadosCupom>(48).GerarDocumentoParaImpressao(new DadosCupom { Total = "TOTAL R$ 12,50" });

            // The job goes to the service, which must pass it to the fake printer set in the
            // configuration.
            ComunicadorImpressoraFactory.Obter(new ConfiguracaoIntegracao(TipoImpressora.PrintServiceImpressaoTermica)).Enviar(documento, servico);

            byte[] recebido;
            Assert.IsTrue(recebidosImpressora.TryTake(out recebido, 20000), "a impressora de rede não recebeu nada");
            // Decodes one byte per character, so the control sequences and the ASCII text can be
            // searched in one string.
            var texto = Encoding.GetEncoding(860).GetString(recebido);
            StringAssert.Contains("Via Consumidor", texto);
            StringAssert.Contains("Via Estabelecimento", texto);
            StringAssert.Contains("TOTAL R$ 12,50", texto);
            // ESC * is the ESC/POS bit-image command, so the QR code reached the printer as an
            // image.
            StringAssert.Contains("\x1B*!", texto, "QR code em imagem ESC *");
            // GS V 66 1 is the ESC/POS cut; splitting on n cuts gives n+1 pieces, so two copies
            // give 3 pieces and a count of 2.
            Assert.AreEqual(2, texto.Split(new[] { "\x1D\x56\x42\x01" }, StringSplitOptions.None).Length - 1, "um corte por via");
        }

        [Test]
        public void PaginaDeTemplateComQrCode_EhSalvaComoPdfNaPastaConfigurada()
        {
            // A 300 by 400 point template; disposing the Document finishes the PDF, and ToArray
            // still works on a closed MemoryStream.
            var modelo = new MemoryStream();
            using (var documento = new Document(new Rectangle(300, 400)))
            {
                PdfWriter.GetInstance(documento, modelo);
                documento.Open();
                documento.Add(new Paragraph("MODELO RECIBO"));
            }
            var comunicador = new ComunicadorPrintService(new TransformadorObjetoParaTransmissao(new CompactadorDescompactador()));
            // The template is zipped under the name the page refers to, Recibo.pdf.
            Assert.IsTrue(comunicador.SolicitarAtualizacaoTemplates(Compactar("Recibo.pdf", modelo.ToArray()), servico).Sucesso);
            // Salvar with file name Recibo-1.pdf, which the test later looks for in the configured
            // folder.
            var objeto = new ObjetoImpressao(TipoOperacao.Salvar, "REC1", "Recibo-1.pdf");
            var pagina = new PaginaImpressao("Recibo.pdf");
            pagina.AdicionarInformacaoImpressao(new InformacaoImpressaoFactory().CriarElementoTexto("Cliente: Maria", 20, 300));
            pagina.AdicionarInformacaoImpressao(new InformacaoImpressaoFactory().CriarElementoQrCode("https://127.0.0.1/consulta?chave=1", 20, 150, 100, 100, NivelCorrecaoErroQrCode.High));
            objeto.AdicionarPaginaImpressao(pagina);

            var resposta = comunicador.SolicitarImpressao(objeto, servico);

            Assert.AreEqual(StatusSolicitacao.Sucesso, resposta.StatusSolicitacao);
            var arquivo = Path.Combine(pasta, "Recibo-1.pdf");
            Aguardar(() => File.Exists(arquivo));
            var leitor = new PdfReader(arquivo);
            // In the content stream, shown text appears inside parentheses and " Do" is the
            // operator that paints an image XObject.
            var conteudo = Encoding.ASCII.GetString(leitor.GetPageContent(1));
            // 400 is the template's height, so the saved page kept the template's size.
            Assert.AreEqual(400, leitor.GetPageSize(1).Height, "página do tamanho do template");
            StringAssert.Contains("MODELO RECIBO", conteudo);
            StringAssert.Contains("(Cliente: Maria)", conteudo);
            StringAssert.Contains(" Do", conteudo, "QR code desenhado como imagem");
        }

        [Test]
        public void PacoteDeAtualizacao_TemSeusArquivosCopiadosParaAPastaDoServico()
        {
            // A unique name keeps runs from finding each other's files.
            var nome = "atualizado-" + Guid.NewGuid().ToString("N") + ".txt";
            var arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nome);
            var comunicador = new ComunicadorPrintService(new TransformadorObjetoParaTransmissao(new CompactadorDescompactador()));

            // The entry sits under PrintService/, yet the test expects the file directly in the
            // base directory.
            var retorno = comunicador.SolicitarAtualizacaoPrintService(Compactar("PrintService/" + nome, Encoding.UTF8.GetBytes("versão nova")), servico);

            Assert.IsTrue(retorno.Sucesso, retorno.Mensagem);
            Aguardar(() => File.Exists(arquivo));
            Assert.AreEqual("versão nova", File.ReadAllText(arquivo));
            // Removes the file so the test directory stays as it was.
            File.Delete(arquivo);
        }

        [Test]
        public void DocumentoA4_EhImpressoNaImpressoraDoSistemaQueNomeia()
        {
            ArmazemLayoutsDeImpressao<DadosCupom>.RegistrarLayoutImpressao(new LayoutCupom());
            // Cast so the target printer can be named on the document.
            var documento = (DocumentoImpressaoGDI)new ImpressoraCupomFactory().ObterPara(TipoImpressora.PrintServiceLayoutA4, servico)
                .ObterImpressora<DadosCupom>(48).GerarDocumentoParaImpressao(new DadosCupom { Total = "TOTAL R$ 99,90" });
            documento.SetarNomeImpressora("PDF");
            // Snapshot of output already printed, so only this job's text is read.
            var anteriores = ImpressoraPdf.Impressos();

            ComunicadorImpressoraFactory.Obter(new ConfiguracaoIntegracao(TipoImpressora.PrintServiceLayoutA4)).Enviar(documento, servico);

            var texto = "";
            // The assignment inside the condition keeps the last text read, and the wait ends once
            // the second copy's title is present.
            Aguardar(() => (texto = ImpressoraPdf.TextoDosNovos(anteriores)).Contains("Via Estabelecimento"));
            StringAssert.Contains("TOTAL R$ 99,90", texto);
            StringAssert.Contains("Via Estabelecimento", texto);
        }

        [Test]
        public void ServidorDaFilaEhLidoDoArquivoDeConfiguracoes()
        {
            var servidor = new LeitorEscritorConfiguracoesPrintService(new Serializador(), new Deserializador()).LerConfiguracoes().ConfiguracaoRabbitMq.ConfiguracaoServidorRabbitMq;

            Assert.AreEqual("fila", servidor.Usuario);
            Assert.AreEqual("senha-da-fila", servidor.Senha);
        }

        [Test]
        public void TemplateDesconhecido_NadaEhSalvoEOErroFicaNoLog()
        {
            // NaoExiste.pdf was never sent as a template.
            var objeto = new ObjetoImpressao(TipoOperacao.Salvar, "SEM_MODELO", "SemModelo.pdf");
            objeto.AdicionarPaginaImpressao(new PaginaImpressao("NaoExiste.pdf"));

            new ComunicadorPrintService(new TransformadorObjetoParaTransmissao(new CompactadorDescompactador())).SolicitarImpressao(objeto, servico);

            // The log message must carry both the job id and the exception name.
            StringAssert.Contains("FileNotFoundException", AguardarErroNoLog("SEM_MODELO"));
            Assert.IsFalse(File.Exists(Path.Combine(pasta, "SemModelo.pdf")));
        }

        [Test]
        public void ImpressoraQueNaoResponde_OErroDeComunicacaoFicaNoLog()
        {
            var comunicador = new ComunicadorPrintService(new TransformadorObjetoParaTransmissao(new CompactadorDescompactador()));

            // The printer address is a free port with nothing listening on it, so the connection
            // is refused.
            var resposta = comunicador.SolicitarTesteImpressao(servico, "127.0.0.1:" + PortaLivre(), null, TipoOperacao.Imprimir);

            // The request is accepted before printing runs, so the failure shows only in the log.
            Assert.AreEqual(StatusSolicitacao.Sucesso, resposta.StatusSolicitacao, "a fila aceita o pedido");
            Assert.IsNotNull(AguardarErroNoLog("SocketError: ConnectionRefused"));
        }

        [Test]
        public void CupomEmPdf_TrazOTextoDoLayout()
        {
            ArmazemLayoutsDeImpressao<DadosCupom>.RegistrarLayoutPDFA4(new LayoutCupomPdf());

            // GerarPDF returns the PDF bytes directly, with no service call.
            var pdf = new ImpressoraCupomFactory().GeracaoPDF().GeradorPDF<DadosCupom>(48).GerarPDF(new DadosCupom { Total = "TOTAL R$ 12,50" });

            var leitor = new PdfReader(pdf);
            Assert.AreEqual(1, leitor.NumberOfPages);
            StringAssert.Contains("TOTAL R$ 12,50", Encoding.ASCII.GetString(leitor.GetPageContent(1)));
        }

        /// <summary>
        /// Builds a zip with one entry. leaveOpen keeps the MemoryStream usable after the archive
        /// is disposed, and disposing it writes the zip's central directory; read earlier, the
        /// bytes would not be a complete zip.
        /// </summary>
        private static byte[] Compactar(string nome, byte[] conteudo)
        {
            using (var memoria = new MemoryStream())
            {
                using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
                using (var entrada = zip.CreateEntry(nome).Open())
                    entrada.Write(conteudo, 0, conteudo.Length);
                return memoria.ToArray();
            }
        }

        public class DadosCupom : IDadosImpressaoCupom
        {
            public string Total { get; set; }
        }

        /// <summary>
        /// Receipt layout as the cupom layouts write it: one pass per copy, each closed by Finalizar.
        /// </summary>
        private class LayoutCupom : GeradorDocumentoImpressaoCupomBase<DadosCupom>
        {
            /// <summary>
            /// The test expects both copies in one document, with one cut after each.
            /// </summary>
            public override EntidadeImpressao GerarDocumentoParaImpressao(DadosCupom dados)
            {
                foreach (var via in new[] { "Via Consumidor", "Via Estabelecimento" })
                {
                    formatadorTexto.Inicializar("cupom", 0);
                    formatadorTexto.TextoCentralizado(via);
                    formatadorTexto.TextoDireita(dados.Total);
                    formatadorTexto.ImprimirQrCode("https://127.0.0.1/consulta?chave=1", TamanhoQrCode.Impressao_Dois_E_Meio);
                    formatadorTexto.Finalizar();
                }

                return formatadorTexto.ObterDocumentoImpressao();
            }
        }

        private class LayoutCupomPdf : GeradorPdfCupomBase<DadosCupom>
        {
            /// <summary>
            /// Writes a single line, and the test expects the result to fit on one page.
            /// </summary>
            public override byte[] GerarPDF(DadosCupom dados)
            {
                formatadorTexto.Inicializar("cupom");
                formatadorTexto.TextoDireita(dados.Total);
                return formatadorTexto.ObterPDF();
            }
        }
    }
}

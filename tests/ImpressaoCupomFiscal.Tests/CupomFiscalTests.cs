/*
 * Runs the receipt generators end to end and checks what reaches a printer. Thermal output goes
 * either to ImpressoraDeRede, an in-process TCP listener, or to a pair of pseudo-terminals linked
 * by socat, which stands in for a serial line. The received bytes are decoded as code page 860 and
 * searched for text, and the Corte sequence is counted, once per copy. The PDF test reads its file
 * back with pdftotext and pdfimages and decodes the images with ZXing to find the QR code. The
 * layout tests render a document in memory and compare its lines. Every test starts from
 * VendaAutorizada's sale.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ImpressaoCupomFiscal.Impressao.CupomFiscal;
using ImpressaoCupomFiscal.Impressao.CupomFiscal.PDF;
using ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico;
using ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico.Configuracao;
using NUnit.Framework;
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using PontoDeVenda.Dominio.CupomFiscal;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Impressao;
using PontoDeVenda.Dominio.Localizacao;
using PontoDeVenda.Dominio.Pagamentos.Enums;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PrintService.Dominio.Configuracao;
using PrintService.Dominio.Entidades.GDI;
using PrintService.ImpressaoGDI.Dispositivo;
using Varejo.Core.Ambiente;
using Configuracoes = PontoDeVenda.Dominio.Configuracoes.Entidades;

namespace ImpressaoCupomFiscal.Tests
{
    /// <summary>
    /// The receipt jobs of 002: thermal receipt to a network and to a serial printer, the test
    /// print, the PDF; then the layout rules.
    /// </summary>
    public class CupomFiscalTests
    {
        /// <summary>
        /// The byte sequence the printer output uses for each paper cut. The tests count it to
        /// count the copies.
        /// </summary>
        private const string Corte = "\x1D\x56\x42\x01";

        [Test]
        public void CupomDeVendaAutorizada_ChegaAImpressoraDeRedeComDuasVias()
        {
            using (var impressora = new ImpressoraDeRede())
            {
                var comando = ComandoImprimirCupomFiscal.Novo(VendaAutorizada(), true);

                // The printer name is the listener's "host:port", with serial communication off.
                Gerador(Configuracao(impressora.Endereco, false)).ImprimirCupomFiscalTermico(comando);

                Assert.IsTrue(comando.Resultado.ExecutadoComSucesso, comando.Resultado.MotivoFalha);
                var texto = impressora.Recebido();
                StringAssert.Contains("Via Consumidor", texto);
                StringAssert.Contains("Via Estabelecimento", texto);
                StringAssert.Contains("CAFE TORRADO 500G", texto);
                StringAssert.Contains("AGUA MINERAL 1,5L", texto);
                StringAssert.Contains("12,50", texto);
                // The key is printed in groups of four. Nine groups with their spaces take 45
                // columns and the following "000" brings the line to 48, where it breaks, so the
                // last "0 0017" falls on the next line.
                StringAssert.Contains("3524 0112 3456 7800 0190 6500 1000 0000 1100 000", texto, "chave agrupada, quebrada em 48 colunas");
                StringAssert.Contains("\x1B*!", texto, "logo e QR code em imagem ESC *");
                Assert.AreEqual(2, Contar(texto, Corte), "um corte por via");
            }
        }

        [Test]
        public void CupomDeVendaEmContingencia_ChegaAImpressoraSerialSemParidade()
        {
            // A unique temp folder holds the two pty links and is deleted in the finally block.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "serial-" + Guid.NewGuid().ToString("N"))).FullName;
            var portaPdv = Path.Combine(pasta, "ttyPDV");
            var portaImpressora = Path.Combine(pasta, "ttyImpressora");
            // socat joins two pseudo-terminals and links them at the two paths. The generator
            // writes to one as if it were the printer's serial port, and the test reads the other.
            // ignoreeof keeps the sides open after the writer closes.
            var socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={portaPdv},ignoreeof pty,raw,echo=0,link={portaImpressora},ignoreeof") { UseShellExecute = false });
            try
            {
                // socat creates the links on its own schedule, so this waits up to ten seconds for
                // both paths to exist.
                var limite = DateTime.Now.AddSeconds(10);
                while (!(File.Exists(portaPdv) && File.Exists(portaImpressora)) && DateTime.Now < limite)
                    Thread.Sleep(50);
                var recebido = new MemoryStream();
                // Reading starts before printing so no output is missed. The loop ends once two
                // cuts, one per copy, are in the buffer, instead of waiting for end of data.
                var leitura = Task.Run(() =>
                {
                    using (var impressora = new FileStream(portaImpressora, FileMode.Open, FileAccess.Read))
                    {
                        var buffer = new byte[4096];
                        int lidos;
                        while (Contar(Encoding.GetEncoding(860).GetString(recebido.ToArray()), Corte) < 2 && (lidos = impressora.Read(buffer, 0, buffer.Length)) > 0)
                            recebido.Write(buffer, 0, lidos);
                    }
                });
                var venda = VendaAutorizada();
                // A contingency sale with no authorization protocol; the receipt must carry the
                // contingency warning.
                venda.EmissaoEmContingencia = true;
                venda.Nota.ProtocoloAutorizacao = null;
                var comando = ComandoImprimirCupomFiscal.Novo(venda, true);

                Gerador(Configuracao(portaPdv, true)).ImprimirCupomFiscalTermico(comando);

                Assert.IsTrue(comando.Resultado.ExecutadoComSucesso, comando.Resultado.MotivoFalha);
                // Waits up to 20 seconds for both copies before decoding the whole buffer.
                Assert.IsTrue(leitura.Wait(20000), "a impressora serial não recebeu as duas vias");
                var texto = Encoding.GetEncoding(860).GetString(recebido.ToArray());
                StringAssert.Contains("EMITIDA EM CONTINGÊNCIA", texto);
                StringAssert.Contains("CAFE TORRADO 500G", texto);
                StringAssert.Contains("Via Estabelecimento", texto);
                // stty reports the settings the generator left on its end of the line, which must
                // be 9600 baud with parity disabled.
                var stty = Process.Start(new ProcessStartInfo("stty", $"-F {portaPdv} -a") { UseShellExecute = false, RedirectStandardOutput = true });
                var linha = stty.StandardOutput.ReadToEnd();
                StringAssert.Contains("-parenb", linha, "sem paridade");
                StringAssert.Contains("9600", linha);
            }
            finally
            {
                // socat is killed and the folder removed even when an assertion fails.
                socat.Kill();
                Directory.Delete(pasta, true);
            }
        }

        [Test]
        public void TesteDeImpressao_ImprimeOCupomDeTesteComAConfiguracaoInformada()
        {
            using (var impressora = new ImpressoraDeRede())
            {
                var comando = ComandoImprimirCupomFiscal.NovoTeste(VendaAutorizada());

                // No configuration is stored. The test print takes its printer settings as an
                // argument instead.
                Gerador(null).TestarImpressaoTermica(comando, Configuracao(impressora.Endereco, false));

                Assert.IsTrue(comando.Resultado.ExecutadoComSucesso, comando.Resultado.MotivoFalha);
                var texto = impressora.Recebido();
                StringAssert.Contains("EMISSÃO PARA FINS DE TESTE - SEM VALOR FISCAL", texto);
                Assert.AreEqual(1, Contar(texto, Corte), "só a via do consumidor");
            }
        }

        [Test]
        public void Pdf_TrazItensTotaisChaveEQrCode()
        {
            var venda = VendaAutorizada();
            // The PDF generator is built directly from its repositories and needs no printer
            // configuration.
            var pdf = new GeradorCupomFiscalPdf(new RepositorioEmpresa(), new RepositorioImagem(), new DadosImpressaoCupomFactory()).GerarPdf(venda);

            Assert.IsNotNull(pdf, "PDF não gerado");
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pdf-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var arquivo = Path.Combine(pasta, "cupom.pdf");
                File.WriteAllBytes(arquivo, pdf);
                // pdftotext with "-" as the output writes the text to standard output, and -layout
                // keeps each printed line together.
                var texto = Executar("pdftotext", $"-layout {arquivo} -");
                StringAssert.Contains("CAFE TORRADO 500G", texto);
                StringAssert.Contains("AGUA MINERAL 1,5L", texto);
                StringAssert.Contains("12,50", texto);
                StringAssert.Contains("Dinheiro", texto);
                // Unlike the 48-column thermal print, the PDF carries all eleven groups of the key
                // on one line.
                StringAssert.Contains("3524 0112 3456 7800 0190 6500 1000 0000 1100 0000 0017", texto);
                StringAssert.Contains("Consulta via leitor de QR Code", texto);

                // pdfimages saves every embedded image as a PNG whose name starts with "img", in
                // the same temp folder.
                Executar("pdfimages", $"-png {arquivo} {Path.Combine(pasta, "img")}");
                // Each image is decoded with ZXing. An image without a barcode gives null, and one
                // result must equal the sale's QR code URL exactly.
                var conteudosQr = Directory.GetFiles(pasta, "img*.png")
                    .Select(imagem => { using (var bitmap = new Bitmap(imagem)) return new ZXing.BarcodeReader().Decode(bitmap)?.Text; });
                CollectionAssert.Contains(conteudosQr, venda.Nota.UrlConsultaNFCe);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        [Test]
        public void SemConfiguracao_OCupomNaoEhImpresso()
        {
            // With no configuration stored, the generator must report the failure in the result
            // instead of throwing.
            var comando = ComandoImprimirCupomFiscal.Novo(VendaAutorizada(), false);

            Gerador(null).ImprimirCupomFiscalTermico(comando);

            Assert.IsFalse(comando.Resultado.ExecutadoComSucesso);
            Assert.AreEqual("Não foi definida uma configuração para o Sistema", comando.Resultado.MotivoFalha);
        }

        [Test]
        public void PortaSerialQueNaoExiste_FalhaAImpressao()
        {
            var comando = ComandoImprimirCupomFiscal.Novo(VendaAutorizada(), false);

            // A serial port path that does not exist. Printing fails and reports a generic message
            // in the result.
            Gerador(Configuracao("/dev/ttyNaoExiste", true)).ImprimirCupomFiscalTermico(comando);

            Assert.IsFalse(comando.Resultado.ExecutadoComSucesso);
            Assert.AreEqual("Ocorreu um erro ao imprimir o cupom fiscal", comando.Resultado.MotivoFalha);
        }

        [Test]
        public void Layout_LinhasNaLarguraComTotaisTrocoEPagamentosADireita()
        {
            var venda = VendaAutorizada();
            // A change of 7,50 (20,00 paid in cash minus 12,50) and a second payment of 0,01 by
            // credit card add more right-aligned lines to check.
            venda.ValorTroco = 7.5m;
            venda.Pagamentos.Add(new Pagamento(venda, TipoPagamento.CartaoCredito, 0.01m, null));

            // At 40 columns each value ends at the last column. For example, the label padded to
            // 35 plus "12,50" gives 40, and 36 plus "7,50" gives 40. The item count is 2 because
            // it counts item lines, not the 1 + 2 units sold.
            var linhas = LinhasDeTexto(venda, 40);

            Assert.That(linhas, Has.All.Length.LessThanOrEqualTo(40));
            Assert.That(linhas, Has.Member("QTD. TOTAL DE ITENS".PadRight(39) + "2"));
            Assert.That(linhas, Has.Member("VALOR TOTAL R$".PadRight(35) + "12,50"));
            Assert.That(linhas, Has.Member("VALOR TROCO R$".PadRight(36) + "7,50"));
            Assert.That(linhas, Has.Member("Dinheiro".PadRight(35) + "20,00"));
            Assert.That(linhas, Has.Member("Cartão de Crédito".PadRight(36) + "0,01"));
        }

        /// <summary>
        /// In production, contingency shows its warning and a normal sale shows none. In
        /// homologation, the homologation warning replaces the contingency one even when
        /// contingency is set.
        /// </summary>
        [TestCase(AmbienteEmissao.Producao, true, "EMITIDA EM CONTINGÊNCIA")]
        [TestCase(AmbienteEmissao.Producao, false, null)]
        [TestCase(AmbienteEmissao.Homologacao, true, "EMITIDA EM AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL")]
        public void Layout_AvisoDeContingenciaSoEmProducao(AmbienteEmissao ambiente, bool contingencia, string aviso)
        {
            var venda = VendaAutorizada();
            venda.AmbienteEmissao = ambiente;
            venda.EmissaoEmContingencia = contingencia;

            // Warnings are found by their "EMITIDA EM" prefix after trimming. The exact comparison
            // needs each warning whole on one line, hence the 80-column layout.
            var avisos = LinhasDeTexto(venda, 80).Select(l => l.Trim()).Where(l => l.StartsWith("EMITIDA EM")).ToList();

            Assert.That(avisos, Is.EqualTo(aviso == null ? new string[0] : new[] { aviso }));
        }

        private static string[] LinhasDeTexto(Venda venda, int caracteresPorLinha)
        {
            // The NFC-e thermal layout is registered in the static layout store before the printer
            // for DadosImpressaoCupomVenda is fetched below.
            ArmazemLayoutsDeImpressao<DadosImpressaoCupomVenda>.RegistrarLayoutImpressao(new LayoutImpressaoTermicaNFCe());
            var layout = new ImpressoraCupomFactory().ObterPara(TipoImpressora.Rede, null).ObterImpressora<DadosImpressaoCupomVenda>(caracteresPorLinha);
            var dados = new DadosImpressaoCupomFactory().Obter(TipoImpressora.Rede, venda, Empresa(), false, null);
            var documento = (DocumentoImpressaoTermica)layout.GerarDocumentoParaImpressao(dados);
            // Decodes with the same code page as the printer tests, then strips the two ESC E
            // sequences so that labels and values compare as plain strings.
            var texto = Encoding.GetEncoding(860).GetString(documento.LinhasConteudo.SelectMany(b => b).ToArray()).Replace("\x1B" + "E0", "").Replace("\x1B" + "E1", "");

            // Keeps only non-blank lines that have no control characters, which drops lines
            // carrying image or command bytes. The widths asserted are therefore character counts
            // of text lines.
            return texto.Split('\n').Where(l => l.Trim().Length > 0 && l.All(c => c >= ' ')).ToArray();
        }

        /// <summary>
        /// The configuration repository returns the given settings. null is passed by the tests
        /// that run without stored settings.
        /// </summary>
        private static GeradorCupomFiscalTermico Gerador(Configuracoes.ConfiguracaoImpressoraDados configuracaoImpressora)
        {
            return new GeradorCupomFiscalTermico(new RepositorioConfiguracao(configuracaoImpressora), new RepositorioEmpresa(), new RepositorioImagem(),
                new ConfiguracaoImpressoraTermicaSerialFactory(), new DadosImpressaoCupomFactory());
        }

        private static Configuracoes.ConfiguracaoImpressoraDados Configuracao(string destino, bool serial)
        {
            // Every printer gets 48 columns. A network printer is named by its address and a
            // serial one by its port path, and the unused one of the two is null.
            return new Configuracoes.ConfiguracaoImpressoraDados
            {
                FormaImpressao = FormaImpressao.Termica,
                QuantidadeCaracteresPorLinha = 48,
                NomeImpressora = serial ? null : destino,
                Porta = serial ? destino : null,
                UsaComunicacaoSerial = serial
            };
        }

        internal static Empresa Empresa()
        {
            return new Empresa
            {
                RazaoSocial = "MERCADINHO EXEMPLO LTDA",
                Cnpj = 12345678000190,
                InscricaoEstadual = "123456789",
                Endereco = new EnderecoEmpresa { Logradouro = "Rua das Flores", Numero = "10", Bairro = "Centro", Municipio = new Municipio { Nome = "São Paulo" }, Estado = Estado.SP }
            };
        }

        private static Venda VendaAutorizada()
        {
            // One consistent sale: 9,90 + 2 × 1,30 = 12,50, paid with 20,00 in cash.
            var venda = new Venda(AmbienteEmissao.Producao);
            venda.Itens.Add(new Item(venda, new CompProduto { Codigo = "101", Descricao = "CAFE TORRADO 500G", UnidadeComercial = "UN", ValorUnitario = 9.9m }, 1m, null, null));
            venda.Itens.Add(new Item(venda, new CompProduto { Codigo = "102", Descricao = "AGUA MINERAL 1,5L", UnidadeComercial = "UN", ValorUnitario = 1.3m }, 2m, null, null));
            venda.Pagamentos.Add(new Pagamento(venda, TipoPagamento.Dinheiro, 20m, null));
            venda.ValorTotal = 12.5m;
            // The QR code URL embeds the key, and the PDF test looks for that exact URL among the
            // decoded images.
            venda.Nota = new Nota
            {
                Numero = 17,
                Serie = 1,
                DataHoraEmissao = new DateTime(2024, 1, 15, 10, 30, 0),
                Chave = "35240112345678000190650010000000110000000017",
                UrlConsultaSefaz = "http://127.0.0.1/consulta",
                UrlConsultaNFCe = "http://127.0.0.1/qrcode?p=35240112345678000190650010000000110000000017|2|1|1|ABC"
            };
            // Setting a protocol marks the note as authorized. The contingency test sets it back
            // to null.
            venda.Nota.AtualizarProtocoloAutorizacao("135240000000017", "2024-01-15T10:30:05");
            return venda;
        }

        private static int Contar(string texto, string trecho)
        {
            // Split returns one more piece than there are matches, so subtracting one counts
            // non-overlapping occurrences: "a|b|c" split on "|" gives 3 pieces, so 2 matches.
            return texto.Split(new[] { trecho }, StringSplitOptions.None).Length - 1;
        }

        private static string Executar(string programa, string argumentos)
        {
            // Standard output is read to the end before WaitForExit, so a full pipe cannot stall
            // the child process.
            using (var processo = Process.Start(new ProcessStartInfo(programa, argumentos) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var saida = processo.StandardOutput.ReadToEnd();
                processo.WaitForExit();
                return saida;
            }
        }

        /// <summary>
        /// A network printer: a TCP listener on 127.0.0.1 that keeps what it receives.
        /// </summary>
        private class ImpressoraDeRede : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, which Endereco reads back.
            /// </summary>
            private readonly TcpListener ouvinte = new TcpListener(IPAddress.Loopback, 0);
            private readonly Task<byte[]> recebido;

            public ImpressoraDeRede()
            {
                ouvinte.Start();
                // Accepts a single connection and copies until the client closes it, so the bytes
                // are complete only once the generator has closed its connection.
                recebido = Task.Run(() =>
                {
                    using (var cliente = ouvinte.AcceptTcpClient())
                    using (var memoria = new MemoryStream())
                    {
                        cliente.GetStream().CopyTo(memoria);
                        return memoria.ToArray();
                    }
                });
            }

            public string Endereco => "127.0.0.1:" + ((IPEndPoint)ouvinte.LocalEndpoint).Port;

            public string Recebido()
            {
                // Waits up to 20 seconds for that connection to end before decoding as code page
                // 860.
                Assert.IsTrue(recebido.Wait(20000), "a impressora de rede não recebeu nada");
                return Encoding.GetEncoding(860).GetString(recebido.Result);
            }

            public void Dispose()
            {
                ouvinte.Stop();
            }
        }
    }
}

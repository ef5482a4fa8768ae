using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
using Belririx.Core.Dominio.Servicos.Xml;
using iTextSharp.text.pdf;
using NUnit.Framework;
using PrintService.Dominio.Configuracao;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Enum;
using PrintService.Dominio.Factory;
using PrintService.Dominio.Servico;
using PrintService.Impressao.EmissaoPdf;
using PrintService.Impressao.Gerador;
using PrintService.Impressao.Impressao;
using PrintService.ImpressaoGDI.Comunicador;
using PrintService.ImpressaoGDI.Dispositivo;
using PrintService.ImpressaoGDI.Formatador;

namespace PrintService.Tests
{
    /// <summary>
    /// One job each: a thermal receipt reaching a network printer through the print service, a
    /// print object saved as PDF, and a receipt PDF.
    /// </summary>
    public class TrabalhosImpressaoTests
    {
        private readonly TransformadorObjetoParaTransmissao transformador = new TransformadorObjetoParaTransmissao(new CompactadorDescompactador());

        [Test]
        public void CupomTermicoComDuasVias_ChegaAImpressoraDeRedePeloPrintService()
        {
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var recebido = Task.Run(() =>
            {
                using (var cliente = ouvinte.AcceptTcpClient())
                using (var memoria = new MemoryStream())
                {
                    cliente.GetStream().CopyTo(memoria);
                    return memoria.ToArray();
                }
            });
            var configuracoes = new ConfiguracoesPrintService { NomeImpressora = "127.0.0.1:" + ((IPEndPoint)ouvinte.LocalEndpoint).Port };
            var gerenciador = new GerenciadorImpressao(null, null, null, new Configuracoes(configuracoes), new DestinadoresImpressao(), null,
                ComunicadorImpressoraFactory.Obter(new ConfiguracaoIntegracao(TipoImpressora.Rede)));

            ArmazemLayoutsDeImpressao<DadosCupom>.RegistrarLayoutImpressao(new LayoutCupom());
            var documento = new ImpressoraCupomFactory().ObterPara(TipoImpressora.PrintServiceImpressaoTermica, "")
                .ObterImpressora<DadosCupom>(48).GerarDocumentoParaImpressao(new DadosCupom { Total = "TOTAL R$ 12,50" });
            gerenciador.Solicitar(transformador.TransformarAhPartirDoConteudoTransmitido<EntidadeImpressao>(transformador.TransformarParaConteudoAhTransmitir(documento)));

            Assert.IsTrue(recebido.Wait(10000), "a impressora de rede não recebeu nada");
            var texto = Encoding.GetEncoding(860).GetString(recebido.Result);
            StringAssert.Contains("Via Consumidor", texto);
            StringAssert.Contains("Via Estabelecimento", texto);
            StringAssert.Contains("TOTAL R$ 12,50", texto);
            StringAssert.Contains("\x1B*!", texto, "QR code em imagem ESC *");
            Assert.AreEqual(2, texto.Split(new[] { "\x1D\x56\x42\x01" }, StringSplitOptions.None).Length - 1, "um corte por via");
            ouvinte.Stop();
        }

        [Test]
        public void ObjetoImpressaoComQrCode_EhSalvoComoPdfNaPasta()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "printservice-teste-" + Guid.NewGuid().ToString("N"));
            var configuracoes = new Configuracoes(new ConfiguracoesPrintService { Pasta = pasta });
            var destinadores = new DestinadoresImpressao();
            var gerenciador = new GerenciadorImpressao(new GeradorPdf(null), null,
                new EmissorPdfEmDisco(new SalvadorArquivo(new MovedorArquivo(), new CriadorDiretorio()), configuracoes, destinadores),
                configuracoes, destinadores, null, null);
            var objeto = new ObjetoImpressaoFactory().CriarObjetoImpressaoPaginaTeste(TipoOperacao.Salvar);
            objeto.PaginaImpressao[0].AdicionarInformacaoImpressao(new InformacaoImpressaoFactory().CriarElementoQrCode("https://127.0.0.1/consulta?chave=1", 30, 560, 100, 100, NivelCorrecaoErroQrCode.High));

            gerenciador.Solicitar(transformador.TransformarAhPartirDoConteudoTransmitido<EntidadeImpressao>(transformador.TransformarParaConteudoAhTransmitir(objeto)));

            var arquivo = Path.Combine(pasta, "PaginaTeste.pdf");
            var limite = DateTime.Now.AddSeconds(20);
            while (!File.Exists(arquivo) && DateTime.Now < limite)
                Thread.Sleep(50);
            Thread.Sleep(200);
            var leitor = new PdfReader(arquivo);
            Assert.AreEqual(1, leitor.NumberOfPages);
            StringAssert.Contains("(Print Service)", Encoding.ASCII.GetString(leitor.GetPageContent(1)));
            StringAssert.Contains(" Do", Encoding.ASCII.GetString(leitor.GetPageContent(1)), "QR code desenhado como imagem");
            Directory.Delete(pasta, true);
        }

        [Test]
        public void CupomEmPdf_TrazOTextoDoLayout()
        {
            ArmazemLayoutsDeImpressao<DadosCupom>.RegistrarLayoutPDFA4(new LayoutCupomPdf());

            var pdf = new ImpressoraCupomFactory().GeracaoPDF().GeradorPDF<DadosCupom>(48).GerarPDF(new DadosCupom { Total = "TOTAL R$ 12,50" });

            var leitor = new PdfReader(pdf);
            Assert.AreEqual(1, leitor.NumberOfPages);
            StringAssert.Contains("TOTAL R$ 12,50", Encoding.ASCII.GetString(leitor.GetPageContent(1)));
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
            public override byte[] GerarPDF(DadosCupom dados)
            {
                formatadorTexto.Inicializar("cupom");
                formatadorTexto.TextoDireita(dados.Total);
                return formatadorTexto.ObterPDF();
            }
        }

        private class Configuracoes : IConfiguracoesPrintServiceFactory
        {
            public Configuracoes(ConfiguracoesPrintService configuracoes)
            {
                ConfiguracoesPrintService = configuracoes;
            }

            public ConfiguracoesPrintService ConfiguracoesPrintService { get; }
        }
    }
}

/*
 * Checks how GerenciadorImpressao routes requests: PDF objects go to the print and save emitters,
 * GDI documents go through EmissorGDIImpressora to the GDI communicator, and thermal and DLL
 * documents go to the thermal communicator. Every fake appends "name:Identificacao" to the shared
 * chamadas list, with "@destination" added for communicators, and the tests compare that list
 * exactly. Because the calls may land after Solicitar returns, the tests poll with
 * AguardarChamadas before asserting. The last test checks that a barcode value survives the
 * transmission transformer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
using Belririx.Core.Dominio.Servicos.Xml;
using NUnit.Framework;
using PrintService.Dominio.Configuracao;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.DLL;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Enum;
using PrintService.Dominio.Interfaces;
using PrintService.Dominio.Servico;
using PrintService.Impressao.Emissor;
using PrintService.Impressao.Impressao;

namespace PrintService.Tests
{
    /// <summary>
    /// Routing rules of GerenciadorImpressao: every queued entity goes to the handler of its type.
    /// </summary>
    public class GerenciadorImpressaoTests
    {
        /// <summary>
        /// Shared by every fake of one manager and cleared before each test.
        /// </summary>
        private readonly List<string> chamadas = new List<string>();
        private ConfiguracoesFake configuracoes;

        [SetUp]
        public void Preparar()
        {
            chamadas.Clear();
            // Printer "Caixa" is the destination the communicators receive, seen as "@Caixa" in
            // the expected calls.
            configuracoes = new ConfiguracoesFake(new ConfiguracoesPrintService { NomeImpressora = "Caixa", Pasta = Path.GetTempPath() });
        }

        private GerenciadorImpressao CriarGerenciador(bool impressoraFalha = false)
        {
            // One DestinadoresImpressao instance is shared by the manager and the GDI emitter.
            var destinadores = new DestinadoresImpressao();
            // Only the print emitter can be made to throw; the save emitter never does.
            return new GerenciadorImpressao(new GeradorPdfFake(),
                new EmissorPdfFake(chamadas, "imprimir", impressoraFalha), new EmissorPdfFake(chamadas, "salvar", false),
                configuracoes, destinadores,
                new EmissorGDIImpressora(new ComunicadorFake(chamadas, "gdi"), configuracoes, destinadores),
                new ComunicadorFake(chamadas, "termica"));
        }

        private void AguardarChamadas(int quantidade)
        {
            // Polls every 20 ms for up to 10 s until the count is reached, then sleeps 100 ms more
            // so an extra call would still break the exact list comparison.
            var limite = DateTime.Now.AddSeconds(10);
            while (chamadas.Count < quantidade && DateTime.Now < limite)
                Thread.Sleep(20);
            Thread.Sleep(100);
        }

        [Test]
        public void ImprimirESalvar_ImprimeAntesDeSalvar()
        {
            var resposta = CriarGerenciador().Solicitar(new ObjetoImpressao(TipoOperacao.ImprimirESalvar, "ID1", "doc.pdf"));

            AguardarChamadas(2);
            Assert.AreEqual(StatusSolicitacao.Sucesso, resposta.StatusSolicitacao);
            // The list order shows that printing came before saving.
            CollectionAssert.AreEqual(new[] { "imprimir:ID1", "salvar:ID1" }, chamadas);
        }

        [Test]
        public void ImprimirESalvar_FalhaNaImpressaoNaoSalva()
        {
            CriarGerenciador(impressoraFalha: true).Solicitar(new ObjetoImpressao(TipoOperacao.ImprimirESalvar, "ID2", "doc.pdf"));

            // Even after the extra wait, "salvar:ID2" must be absent, because the print emitter
            // threw.
            AguardarChamadas(1);
            CollectionAssert.AreEqual(new[] { "imprimir:ID2" }, chamadas);
        }

        [Test]
        public void DocumentosGdiTermicoEDll_VaoAoComunicadorDoSeuTipo()
        {
            var gerenciador = CriarGerenciador();
            var transformador = new TransformadorObjetoParaTransmissao(new CompactadorDescompactador());
            // A4 in hundredths of an inch, 827 by 1169, identified as "GDI1".
            var gdi = new DocumentoImpressaoGDI(new PaperSize("A4", 827, 1169), new Font(FontFamily.GenericMonospace, 8), new Margins(0, 0, 25, 35), null, null, 48, "GDI1", 0);
            gdi.AdicionarTexto(new CelulaImpressaoGDI("TOTAL", BordaFlags.Esquerda));

            // The GDI document travels as the print service receives it (Tuple lines included).
            gerenciador.Solicitar(transformador.TransformarAhPartirDoConteudoTransmitido<DocumentoImpressaoGDI>(transformador.TransformarParaConteudoAhTransmitir(gdi)));
            gerenciador.Solicitar(new DocumentoImpressaoTermica("TER1"));
            gerenciador.Solicitar(new DocumentoImpressaoDLL("DLL1"));

            AguardarChamadas(3);
            // The DLL document goes to the same "termica" communicator as the thermal one.
            CollectionAssert.AreEqual(new[] { "gdi:GDI1@Caixa", "termica:TER1@Caixa", "termica:DLL1@Caixa" }, chamadas);
        }

        [Test]
        public void ConteudoQueNaoEhTexto_VoltaDaTransmissaoComoFoiEnviado()
        {
            var transformador = new TransformadorObjetoParaTransmissao(new CompactadorDescompactador());
            // The barcode content is the long 7891234567895; the assertion expects that long back,
            // not text.
            var codigoDeBarras = new InformacaoImpressaoFactory().CriarElementoCodigoDeBarras(7891234567895L, 20, 300, 30, 120);

            var recebido = transformador.TransformarAhPartirDoConteudoTransmitido<InformacaoImpressao>(transformador.TransformarParaConteudoAhTransmitir(codigoDeBarras));

            Assert.AreEqual(7891234567895L, recebido.Conteudo);
        }

        private class ConfiguracoesFake : IConfiguracoesPrintServiceFactory
        {
            public ConfiguracoesFake(ConfiguracoesPrintService configuracoes)
            {
                ConfiguracoesPrintService = configuracoes;
            }

            public ConfiguracoesPrintService ConfiguracoesPrintService { get; }
        }

        private class GeradorPdfFake : IGeradorPdf
        {
            /// <summary>
            /// Only the single-object overload is used; it returns a one-byte file named after the
            /// document.
            /// </summary>
            public Arquivo GerarArquivo(ObjetoImpressao objetoImpressao) => new Arquivo(objetoImpressao.NomeDocumento, new MemoryStream(new byte[] { 1 }));
            public Arquivo GerarArquivo(IList<ObjetoImpressao> objetosImpressao, string nomeArquivo) => throw new NotSupportedException();
            public List<Arquivo> GerarArquivo(IList<ObjetoImpressao> objetosImpressao, long tamanhoMaximo, string nomeArquivo) => throw new NotSupportedException();
        }

        /// <summary>
        /// Serves as both the print emitter and the disk emitter; nome tells the two apart in
        /// chamadas.
        /// </summary>
        private class EmissorPdfFake : IEmissorPdfImpressora, IEmissorPdfEmDisco
        {
            private readonly List<string> chamadas;
            private readonly string nome;
            private readonly bool falhar;

            public EmissorPdfFake(List<string> chamadas, string nome, bool falhar)
            {
                this.chamadas = chamadas;
                this.nome = nome;
                this.falhar = falhar;
            }

            public void EmitirPdf(byte[] pdf, ObjetoImpressao objetoImpressao)
            {
                // Records the call before throwing, so a failed print still appears in the list.
                chamadas.Add(nome + ":" + objetoImpressao.Identificacao);
                if (falhar)
                    throw new IOException("impressora desligada");
            }
        }

        private class ComunicadorFake : IComunicadorImpressoraGDI
        {
            private readonly List<string> chamadas;
            private readonly string nome;

            public ComunicadorFake(List<string> chamadas, string nome)
            {
                this.chamadas = chamadas;
                this.nome = nome;
            }

            public void Enviar(EntidadeImpressao entidadeImpressao, string destinoImpressao)
            {
                chamadas.Add(nome + ":" + entidadeImpressao.Identificacao + "@" + destinoImpressao);
            }
        }
    }
}

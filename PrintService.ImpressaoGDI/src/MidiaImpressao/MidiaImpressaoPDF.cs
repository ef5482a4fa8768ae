/*
 * Lays out pages in a DocumentoImpressaoGDI and turns them into PDF bytes through GeradorPdf.
 * Inicializar passes an empty printer name, a fixed page size, the shared A4 font, a 100-character
 * line width and OnNewPage. Each call to Inicializar replaces any earlier layout. Print calls add
 * text, rules, blank lines and images to that layout. ObterPDF renders whatever has been added so
 * far, using a new GeradorPdf on each call.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using PrintService.ImpressaoGDI.GeracaoPDF;

using Belririx.Core._4._0.Extensions;

using System.Drawing;
using System.Drawing.Printing;

namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    public class MidiaImpressaoPDF : MidiaGeracaoPDF
    {
        /// <summary>
        /// In hundredths of an inch, 550 by 840 is a 5.5 by 8.4 inch page, smaller than the 827 by
        /// 1169 used by MidiaImpressaoA4Remota.
        /// </summary>
        private static readonly PaperSize PaperSizeA4 = new PaperSize("A4 Belririx", 550, 840);
        private DocumentoImpressaoGDI documentoImpressaoGDI;
        private readonly int qtdCaracteresPorLinha;

        public MidiaImpressaoPDF()
        {
            qtdCaracteresPorLinha = 100;
        }

        public override void AvancarLinha()
        {
            documentoImpressaoGDI.AdicionarTexto(new CelulaImpressaoGDI(string.Empty));
        }

        public override void ImprimirTexto(params CelulaImpressaoGDI[] celulasImpressaoGdi)
        {
            documentoImpressaoGDI.AdicionarTexto(celulasImpressaoGdi);
        }

        public override void ImprimirLinha()
        {
            documentoImpressaoGDI.AdicionarLinha();
        }

        

        public override void Inicializar(string identificacaoDocumentoSendoImpresso, int copiasAdicionais)
        {
            // Unlike the printer media, this one sets a left margin of 25 (0.25 in) as well as the
            // top margin; the bottom is 35.
            documentoImpressaoGDI = new DocumentoImpressaoGDI(PaperSizeA4, ConstantesDoSistema.FontPaginaA4, new Margins(25, 0, 25, 35), OnNewPage, "", qtdCaracteresPorLinha, identificacaoDocumentoSendoImpresso, copiasAdicionais);
        }

        public override byte[] ObterPDF()
        {
            var generatorPdf = new GeradorPdf();

            return generatorPdf.ObterPdf(documentoImpressaoGDI);
        }

        public override void ImprimirCodigoDeBarras(string conteudo)
        {
            var novaImagem = conteudo.ToBitmapCodigoDeBarras(40, 500);

            documentoImpressaoGDI.AdicionarImagem(novaImagem);
        }

        public override void ImprimirQrcode(string conteudoQrcode, PrintService.Dominio.Entidades.TamanhoQrCode tamanhoQrCode)
        {
            var imagemQrCodeDoisEMeio = GerarQrCodeDeDoisEMeio(conteudoQrcode);

            documentoImpressaoGDI.AdicionarImagem(imagemQrCodeDoisEMeio);
        }

        public override void ImprimirGrafico(Bitmap bitmap)
        {
            documentoImpressaoGDI.AdicionarImagem(bitmap);
        }

        private Bitmap GerarQrCodeDeDoisEMeio(string conteudoQrcode)
        {
            var imagemQrCode = conteudoQrcode.ToBitmapQrCodeParaImpressaoWindows();
            var novoTamanho = new Size(150, 150);
            var imagemQrCodeDoisEMeio = new Bitmap(imagemQrCode, novoTamanho);

            return imagemQrCodeDoisEMeio;
        }
    }
}

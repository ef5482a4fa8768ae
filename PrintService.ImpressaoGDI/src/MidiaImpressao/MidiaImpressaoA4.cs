/*
 * Builds an A4 layout for a named printer by forwarding every print call to a
 * DocumentoImpressaoGDI created in Inicializar. Inicializar makes a PrintDocument for the printer
 * and reads its default paper size from it. It then builds the layout with that size, the shared
 * A4 font and OnNewPage as the page callback. Text, rules, blank lines and images go to that
 * layout, Finalizar adds nothing, and ObterDocumentoImpressao hands the layout back. Every print
 * method dereferences the layout, so Inicializar must be called first.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;

using Belririx.Core._4._0.Extensions;

using System.Drawing;
using System.Drawing.Printing;

namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    internal class MidiaImpressaoA4 : MidiaImpressaoImpressora
    {
        private DocumentoImpressaoGDI documentoImpressaoGdi;

        private readonly string nomeImpressora;

        private readonly int qtdCaracteresPorLinha;

        private PrintDocument printDocument;

        public MidiaImpressaoA4(string nomeImpressora, int qtdCaracteresPorLinha)
        {
            this.nomeImpressora = nomeImpressora;
            this.qtdCaracteresPorLinha = qtdCaracteresPorLinha;
        }

        public override void Inicializar(string identificacaoDocumentoSendoImpresso, int copiasAdicionais)
        {
            // Each call builds a fresh PrintDocument and a fresh layout, so calling Inicializar
            // again drops everything added before.
            printDocument = new PrintDocument { PrinterSettings = { PrinterName = nomeImpressora }, PrintController = new StandardPrintController() };
            // Margins are in hundredths of an inch: left and right 0, top 25 (0.25 in), bottom 35
            // (0.35 in).
            documentoImpressaoGdi = new DocumentoImpressaoGDI(printDocument.PrinterSettings.DefaultPageSettings.PaperSize, ConstantesDoSistema.FontPaginaA4, new Margins(0, 0, 25, 35), OnNewPage, nomeImpressora, qtdCaracteresPorLinha, identificacaoDocumentoSendoImpresso, copiasAdicionais);
        }

        public override void ImprimirTexto(params CelulaImpressaoGDI[] celulasImpressaoGdi)
        {
            documentoImpressaoGdi.AdicionarTexto(celulasImpressaoGdi);
        }

        public override void ImprimirLinha()
        {
            documentoImpressaoGdi.AdicionarLinha();
        }

        public override void AvancarLinha()
        {
            // A blank line is added as a text row holding one empty cell.
            documentoImpressaoGdi.AdicionarTexto(new CelulaImpressaoGDI(string.Empty));
        }

        public override void Finalizar()
        {
        }

        public override EntidadeImpressao ObterDocumentoImpressao()
        {
            return documentoImpressaoGdi;
        }

        public override void ImprimirCodigoDeBarras(string conteudo)
        {
            var novaImagem = conteudo.ToBitmapCodigoDeBarras(40, 500);

            documentoImpressaoGdi.AdicionarImagem(novaImagem);
        }

        public override void ImprimirQrcode(string conteudoQrcode, PrintService.Dominio.Entidades.TamanhoQrCode tamanhoQrCode)
        {
            // The tamanhoQrCode argument is not used; every QR image is rescaled to 150 by 150
            // pixels.
            var imagemQrCodeDoisEMeio = GerarQrCodeDeDoisEMeio(conteudoQrcode);

            documentoImpressaoGdi.AdicionarImagem(imagemQrCodeDoisEMeio);
        }

        public override void ImprimirGrafico(Bitmap bitmap)
        {
            documentoImpressaoGdi.AdicionarImagem(bitmap);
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

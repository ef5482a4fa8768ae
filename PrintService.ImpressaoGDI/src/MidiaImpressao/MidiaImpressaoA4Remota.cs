/*
 * Builds the same A4 layout as MidiaImpressaoA4, but with a fixed paper size instead of one read
 * from a printer's settings. Inicializar creates the DocumentoImpressaoGDI only when none exists
 * yet. Later calls therefore keep appending to the same layout, and their identification and copy
 * count are ignored. Every print call forwards text, rules, blank lines or images to that layout,
 * and Finalizar adds nothing. Calling any print method before Inicializar dereferences a null
 * layout.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using Belririx.Core._4._0.Extensions;


using System.Drawing;
using System.Drawing.Printing;

namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    internal class MidiaImpressaoA4Remota : MidiaImpressaoImpressora
    {
        /// <summary>
        /// PaperSize uses hundredths of an inch, so 827 by 1169 is 8.27 by 11.69 inches; the field
        /// is static and shared by every instance.
        /// </summary>
        private static readonly PaperSize PaperSizeA4 = new PaperSize("A4 Belririx", 827, 1169);
        private DocumentoImpressaoGDI documentoImpressaoGdi;

        private readonly string nomeImpressora;

        private readonly int qtdCaracteresPorLinha;

        public MidiaImpressaoA4Remota(string nomeImpressora, int qtdCaracteresPorLinha)
        {
            this.nomeImpressora = nomeImpressora;
            this.qtdCaracteresPorLinha = qtdCaracteresPorLinha;
        }

        public override void Inicializar(string identificacaoDocumentoSendoImpresso, int copiasAdicionais)
        {
            // Margins in hundredths of an inch give 0.25 in at the top, 0.35 in at the bottom and
            // none at the sides.
            documentoImpressaoGdi = documentoImpressaoGdi ?? new DocumentoImpressaoGDI(PaperSizeA4, ConstantesDoSistema.FontPaginaA4, new Margins(0, 0, 25, 35), OnNewPage, nomeImpressora, qtdCaracteresPorLinha, identificacaoDocumentoSendoImpresso, copiasAdicionais);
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
            // tamanhoQrCode is ignored here; the QR bitmap is always rescaled to 150 by 150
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

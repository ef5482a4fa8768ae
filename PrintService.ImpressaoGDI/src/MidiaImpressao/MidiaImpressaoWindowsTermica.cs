/*
 * Lays out a receipt in a DocumentoImpressaoGDI sized for a narrow roll. The paper is 289 by 20000
 * hundredths of an inch, that is 2.89 in wide and 200 in long, with 7-point Courier New and zero
 * margins. The layout is built on the first Inicializar and kept on later calls, so repeated
 * copies append to it and later identification and copy arguments are ignored. Text, rules, blank
 * lines and images are added to it, Finalizar adds nothing, and Inicializar must run first.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using Belririx.Core._4._0.Extensions;

using System.Drawing;
using System.Drawing.Printing;

namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    internal class MidiaImpressaoWindowsTermica : MidiaImpressaoImpressora
    {
        private DocumentoImpressaoGDI documentoImpressaoGdi;

        private readonly string nomeImpressora;

        private readonly int qtdCaracteresPorLinha;

        public MidiaImpressaoWindowsTermica(string nomeImpressora, int qtdCaracteresPorLinha)
        {
            this.nomeImpressora = nomeImpressora;
            this.qtdCaracteresPorLinha = qtdCaracteresPorLinha;
        }

        public override void Inicializar(string identificacaoDocumentoSendoImpresso, int copiasAdicionais)
        {
            // This medium creates its own 7-point font instead of using the shared A4 font.
            documentoImpressaoGdi = documentoImpressaoGdi ?? new DocumentoImpressaoGDI(new PaperSize("BELRIRIX_TERMICA", 289, 20000), new Font("Courier New", 7), new Margins(0, 0, 0, 0), OnNewPage, nomeImpressora, qtdCaracteresPorLinha, identificacaoDocumentoSendoImpresso, copiasAdicionais);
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
            var novaImagem = conteudo.ToBitmapCodigoDeBarrasParaImpressaoWindows();

            documentoImpressaoGdi.AdicionarImagem(novaImagem);
        }

        public override void ImprimirQrcode(string conteudoQrcode, PrintService.Dominio.Entidades.TamanhoQrCode tamanhoQrCode)
        {
            // The QR image is added at the size the extension produces, with no rescaling and no
            // use of tamanhoQrCode.
            var imagemQrCode = conteudoQrcode.ToBitmapQrCodeParaImpressaoWindows();

            documentoImpressaoGdi.AdicionarImagem(imagemQrCode);
        }

        public override void ImprimirGrafico(Bitmap bitmap)
        {
            documentoImpressaoGdi.AdicionarImagem(bitmap);
        }
    }
}

/*
 * Builds the print data for a sale receipt. The printer type decides which embedded NFC-e logo is
 * used, how wide the header bitmap is, and whether the sale's NFC-e consultation URL becomes a
 * thermal or a Windows QR code bitmap. To compose the header, the optional company logo is decoded
 * from raw bytes and a canvas is sized to the taller of the two images. The canvas is filled
 * white, then the NFC-e logo is drawn at the top-left and the company logo flush with the right
 * edge. The header, QR code, sale, company and flags are returned together in a
 * DadosImpressaoCupomVenda.
 */
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PrintService.Dominio.Configuracao;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Belririx.Core._4._0.Extensions;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal {
    public class DadosImpressaoCupomFactory : IDadosImpressaoCupomFactory {
        /// <summary>
        /// Header widths depend on the printer type: 580 pixels with the BMP logo for LORVITEC_I8,
        /// 280 for LORVITEC_I9, and 500 otherwise. byteArrayLogoEmpresa reaches the header only in
        /// the default branch.
        /// </summary>
        public DadosImpressaoCupomVenda Obter(
            TipoImpressora tipoImpressora, 
            Venda venda, 
            Empresa empresa, 
            bool imprimirViaEstabelecimento, 
            byte[] byteArrayLogoEmpresa, 
            bool ehTesteDeImpressao = false
        ) {
            Bitmap logoDaNotaMontado;
            Bitmap qrCode;

            // LORVITEC_I8 and LORVITEC_I9 headers carry only the NFC-e logo; every other type, including
            // PDFA4, also places the company logo at the right edge.
            switch(tipoImpressora) {
                case TipoImpressora.LORVITEC_I8:
                    Bitmap logoNFCeImpDiret = ObterLogoNFCe("ImpressaoCupomFiscal.Impressao.Arquivos.Imagem.logo_nfce_imp_direta.bmp");
                    logoDaNotaMontado = MontarLogoCabecalho(logoNFCeImpDiret, null, 580);
                    // This is the only branch that uses the thermal QR variant; the other two use
                    // the Windows variant.
                    qrCode = ObterUrlConsultaNFCe(venda).ToBitmapQrCodeParaImpressaoTermica();
                    break;

                case TipoImpressora.LORVITEC_I9:
                    Bitmap logoNFCe = ObterLogoNFCe("ImpressaoCupomFiscal.Impressao.Arquivos.Imagem.logo_nfce.png");
                    logoDaNotaMontado = MontarLogoCabecalho(logoNFCe, null, 280);
                    qrCode = ObterUrlConsultaNFCe(venda).ToBitmapQrCodeParaImpressaoWindows();
                    break;

                default:
                    Bitmap logoNFCeDefaultImpWindows = ObterLogoNFCe("ImpressaoCupomFiscal.Impressao.Arquivos.Imagem.logo_nfce.png");

                    logoDaNotaMontado = MontarLogoCabecalho(logoNFCeDefaultImpWindows, byteArrayLogoEmpresa, 500);
                    qrCode = ObterUrlConsultaNFCe(venda).ToBitmapQrCodeParaImpressaoWindows();
                    break;
            }

            // ehTesteDeImpressao is passed through unchanged and does not affect how the images
            // are built.
            return new DadosImpressaoCupomVenda(venda, empresa, imprimirViaEstabelecimento, logoDaNotaMontado, qrCode, ehTesteDeImpressao);
        }

        /// <summary>
        /// Returns null when the sale has no Nota, so in that case the QR extension receives a null
        /// URL.
        /// </summary>
        private String ObterUrlConsultaNFCe(Venda venda) {
            if(venda.Nota != null)
                return venda.Nota.UrlConsultaNFCe;
            return null;
        }        
        
        /// <summary>
        /// Returns null only when both logos are missing. The canvas width comes from the caller
        /// and its height from ObterAlturaLogo. For example, a 200x80 NFC-e logo and a 150x120
        /// company logo on a width of 500 give a 500x120 canvas, with the NFC-e logo at (0,0) and
        /// the company logo at x=350.
        /// </summary>
        private Bitmap MontarLogoCabecalho(Bitmap logoNFCe, byte[] bytesLogoContribuinte, int larguraImagemCabecalho) {
            Bitmap logoContribuinte = ObterLogoContribuinte(bytesLogoContribuinte);

            if(logoNFCe != null || logoContribuinte != null) {
                int alturaLogo = ObterAlturaLogo(logoNFCe, logoContribuinte);

                Bitmap logoMontado = new Bitmap(larguraImagemCabecalho, alturaLogo);
                Graphics g = Graphics.FromImage(logoMontado);
                // The canvas is painted white first so any area not covered by a logo prints blank
                // rather than transparent.
                g.FillRectangle(Brushes.White, new Rectangle(0, 0, logoMontado.Width, logoMontado.Height));

                if(logoNFCe != null)
                    g.DrawImage(logoNFCe, 0, 0);

                if(logoContribuinte != null)
                    g.DrawImage(logoContribuinte, logoMontado.Width - logoContribuinte.Width, 0);

                return logoMontado;
            }

            return null;
        }

        /// <summary>
        /// The argument must be the full manifest resource name of an image embedded in this
        /// assembly.
        /// </summary>
        private static Bitmap ObterLogoNFCe(string localNamespaceLogo) {
            var assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream(localNamespaceLogo);
            return new Bitmap(stream);
        }

        /// <summary>
        /// Returns null for null input. The decoded image is copied into a new Bitmap before the
        /// stream and the Image are disposed, because GDI+ requires the source stream to stay open
        /// for as long as an Image loaded from it is used.
        /// </summary>
        private static Bitmap ObterLogoContribuinte(byte[] byteArrayLogoEmpresa) {
            if(byteArrayLogoEmpresa == null)
                return null;

            Bitmap bitmap;

            using(var ms = new MemoryStream(byteArrayLogoEmpresa))
            using(var image = Image.FromStream(ms))
                bitmap = new Bitmap(image);

            return bitmap;
        }

        /// <summary>
        /// Returns the larger of the two heights and treats a missing logo as height 0. For
        /// example, heights 120 and 80 give 120.
        /// </summary>
        private static int ObterAlturaLogo(Bitmap logoNFCe, Bitmap logoContribuinte) {
            int alturaLogo = 0;

            if(logoContribuinte != null)
                alturaLogo = logoContribuinte.Height;

            if(logoNFCe != null && alturaLogo < logoNFCe.Height)
                alturaLogo = logoNFCe.Height;

            return alturaLogo;
        }
    }
}

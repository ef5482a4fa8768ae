// Stand-in for iTextSharp.text.pdf.qrcode (absent from iTextSharp.LGPLv2.Core): BarcodeQRCode, EncodeHintType and
// ErrorCorrectionLevel as PrintService.Impressao calls them; the symbol is encoded by ZXing.Net and handed to
// iTextSharp as a 1-bit image.
using System.Collections.Generic;
using ZXing;
using ZXing.QrCode;

namespace iTextSharp.text.pdf.qrcode
{
    public enum EncodeHintType
    {
        ERROR_CORRECTION,
        CHARACTER_SET
    }

    public sealed class ErrorCorrectionLevel
    {
        public static readonly ErrorCorrectionLevel L = new ErrorCorrectionLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel.L);
        public static readonly ErrorCorrectionLevel M = new ErrorCorrectionLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel.M);
        public static readonly ErrorCorrectionLevel Q = new ErrorCorrectionLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel.Q);
        public static readonly ErrorCorrectionLevel H = new ErrorCorrectionLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel.H);

        internal ZXing.QrCode.Internal.ErrorCorrectionLevel Nivel { get; }

        private ErrorCorrectionLevel(ZXing.QrCode.Internal.ErrorCorrectionLevel nivel)
        {
            Nivel = nivel;
        }
    }

    /// <summary>
    /// The symbol is rendered at the given size in modules of whole pixels, quiet zone included.
    /// </summary>
    public class BarcodeQRCode
    {
        private readonly ZXing.Common.BitMatrix matriz;

        public BarcodeQRCode(string content, int width, int height, IDictionary<EncodeHintType, object> hints)
        {
            var dicas = new Dictionary<ZXing.EncodeHintType, object>();
            if (hints != null)
            {
                object valor;
                if (hints.TryGetValue(EncodeHintType.ERROR_CORRECTION, out valor))
                    dicas[ZXing.EncodeHintType.ERROR_CORRECTION] = ((ErrorCorrectionLevel)valor).Nivel;
                if (hints.TryGetValue(EncodeHintType.CHARACTER_SET, out valor))
                    dicas[ZXing.EncodeHintType.CHARACTER_SET] = valor;
            }

            matriz = new QRCodeWriter().encode(content, BarcodeFormat.QR_CODE, width, height, dicas);
        }

        /// <summary>
        /// One bit per pixel, rows padded to whole bytes; a set bit is white (DeviceGray).
        /// </summary>
        public Image GetImage()
        {
            var largura = matriz.Width;
            var altura = matriz.Height;
            var bytesPorLinha = (largura + 7) / 8;
            var dados = new byte[bytesPorLinha * altura];

            for (var y = 0; y < altura; y++)
                for (var x = 0; x < largura; x++)
                    if (!matriz[x, y])
                        dados[y * bytesPorLinha + x / 8] |= (byte)(0x80 >> (x % 8));

            return Image.GetInstance(largura, altura, 1, 1, dados);
        }
    }
}

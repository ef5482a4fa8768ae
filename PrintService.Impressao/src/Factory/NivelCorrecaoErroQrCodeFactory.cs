/*
 * Translates the domain's QR code error-correction level into iTextSharp's ErrorCorrectionLevel,
 * mapping the four named levels to L, M, Q and H, from least to most redundancy.
 */
using iTextSharp.text.pdf.qrcode;
using PrintService.Dominio.Enum;

namespace PrintService.Impressao.Factory
{
    public class NivelCorrecaoErroQrCodeFactory
    {
        public ErrorCorrectionLevel Obter(NivelCorrecaoErroQrCode nivelCorrecaoErroQrCode)
        {
            switch (nivelCorrecaoErroQrCode)
            {
                case NivelCorrecaoErroQrCode.Low:
                    return ErrorCorrectionLevel.L;

                case NivelCorrecaoErroQrCode.Medium:
                    return ErrorCorrectionLevel.M;

                case NivelCorrecaoErroQrCode.Quartil:
                    return ErrorCorrectionLevel.Q;

                case NivelCorrecaoErroQrCode.High:
                    return ErrorCorrectionLevel.H;

                // Values outside the four named levels, such as an integer cast to the enum, throw
                // InvalidOperationException, whereas the barcode factory throws
                // NotSupportedException.
                default:
                    throw new System.InvalidOperationException(string.Format("Nível '{0}' de correção de erros do QRCode não suportado", nivelCorrecaoErroQrCode));
            }
        }
    }
}

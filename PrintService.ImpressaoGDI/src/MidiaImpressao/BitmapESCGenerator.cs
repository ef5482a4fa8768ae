using System.Collections.Generic;
using System.Drawing;

namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    /// <summary>
    /// Turns a bitmap into ESC * 24-dot bit-image bands: the line spacing is set to 24 dots, then
    /// each band of 24 rows is the given header followed by 3 bytes per column (top pixel in the
    /// high bit, dark pixel = 1) and a line feed.
    /// </summary>
    public class BitmapESCGenerator
    {
        public byte[] GetESCFromBitmap(Bitmap bitmap, byte[] hdr)
        {
            var bytes = new List<byte> { 0x1B, 0x33, 24 };

            for (var y = 0; y < bitmap.Height; y += 24)
            {
                bytes.AddRange(hdr);

                for (var x = 0; x < bitmap.Width; x++)
                {
                    for (var k = 0; k < 3; k++)
                    {
                        byte fatia = 0;

                        for (var b = 0; b < 8; b++)
                        {
                            var linha = y + k * 8 + b;

                            if (linha < bitmap.Height && Escuro(bitmap.GetPixel(x, linha)))
                                fatia |= (byte)(0x80 >> b);
                        }

                        bytes.Add(fatia);
                    }
                }

                bytes.Add(10);
            }

            return bytes.ToArray();
        }

        private static bool Escuro(Color cor)
        {
            return cor.A > 127 && (cor.R * 0.3 + cor.G * 0.59 + cor.B * 0.11) < 128;
        }
    }
}

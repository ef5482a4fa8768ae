// Stand-in for Root.Reports (Report.NET; package not served): the report objects PrintService.ImpressaoGDI
// places on a page (RepString, RepLine, RepRect, RepImage) and their base RepObj, drawn with iTextSharp.LGPLv2.Core.
// Escrever gets the anchor in PDF coordinates (y growing upwards).
using System.Drawing;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Root.Reports
{
    public class RepObj
    {
        internal virtual void Escrever(PdfContentByte cb, double x, double y)
        {
        }
    }

    public class RepString : RepObj
    {
        private readonly string texto;
        private readonly BaseFont fonte;
        private readonly float tamanho;
        private readonly Color cor;
        private readonly bool sublinhado;

        // The font properties are taken as they are now; later changes to fontProp do not alter this text.
        public RepString(FontProp fontProp, string sText)
        {
            texto = sText ?? string.Empty;
            fonte = fontProp.ObterBaseFont();
            tamanho = (float)fontProp.Tamanho;
            cor = fontProp.Cor;
            sublinhado = fontProp.bUnderline;
        }

        internal override void Escrever(PdfContentByte cb, double x, double y)
        {
            cb.SetRgbColorFill(cor.R, cor.G, cor.B);
            cb.BeginText();
            cb.SetFontAndSize(fonte, tamanho);
            cb.SetTextMatrix((float)x, (float)y);
            cb.ShowText(texto);
            cb.EndText();

            if (sublinhado)
            {
                var yLinha = (float)y - tamanho * 0.1f;
                cb.SetRgbColorStroke(cor.R, cor.G, cor.B);
                cb.SetLineWidth(tamanho * 0.05f);
                cb.MoveTo((float)x, yLinha);
                cb.LineTo((float)x + fonte.GetWidthPoint(texto, tamanho), yLinha);
                cb.Stroke();
            }
        }
    }

    /// <summary>
    /// A line from the anchor to the anchor plus (rDeltaX, rDeltaY), in page coordinates (y downwards).
    /// </summary>
    public class RepLine : RepObj
    {
        private readonly PenProp caneta;
        private readonly double deltaX;
        private readonly double deltaY;

        public RepLine(PenProp penProp, double rDeltaX, double rDeltaY)
        {
            caneta = penProp;
            deltaX = rDeltaX;
            deltaY = rDeltaY;
        }

        internal override void Escrever(PdfContentByte cb, double x, double y)
        {
            caneta.Aplicar(cb);
            cb.MoveTo((float)x, (float)y);
            cb.LineTo((float)(x + deltaX), (float)(y - deltaY));
            cb.Stroke();
        }
    }

    /// <summary>
    /// A rectangle outline of rWidth by rHeight whose bottom-left corner is the anchor.
    /// </summary>
    public class RepRect : RepObj
    {
        private readonly PenProp caneta;
        private readonly double largura;
        private readonly double altura;

        public RepRect(PenProp penProp, double rWidth, double rHeight)
        {
            caneta = penProp;
            largura = rWidth;
            altura = rHeight;
        }

        internal override void Escrever(PdfContentByte cb, double x, double y)
        {
            caneta.Aplicar(cb);
            cb.Rectangle((float)x, (float)y, (float)largura, (float)altura);
            cb.Stroke();
        }
    }

    /// <summary>
    /// A JPEG image scaled to rWidth by rHeight whose bottom-left corner is the anchor.
    /// </summary>
    public class RepImage : RepObj
    {
        private readonly byte[] imagem;
        private readonly double largura;
        private readonly double altura;

        public RepImage(Stream stream, double rWidth, double rHeight)
        {
            // The stream is read from its start: callers hand it over right after writing the image into it.
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }

            var copia = new MemoryStream();
            stream.CopyTo(copia);
            imagem = copia.ToArray();
            largura = rWidth;
            altura = rHeight;
        }

        internal override void Escrever(PdfContentByte cb, double x, double y)
        {
            var figura = iTextSharp.text.Image.GetInstance(imagem);
            figura.ScaleAbsolute((float)largura, (float)altura);
            figura.SetAbsolutePosition((float)x, (float)y);
            cb.AddImage(figura);
        }
    }
}

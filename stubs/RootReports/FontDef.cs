// Stand-in for Root.Reports (Report.NET; package not served): FontDef, FontProp and PenProp as
// PrintService.ImpressaoGDI calls them, over the standard PDF fonts of iTextSharp.LGPLv2.Core (sizes in points).
using System;
using System.Drawing;
using System.Linq;
using iTextSharp.text.pdf;

namespace Root.Reports
{
    public class FontDef
    {
        public enum StandardFont
        {
            Courier
        }

        // Normal, bold, italic, bold italic of each standard family.
        private static readonly string[][] Familias =
        {
            new[] { BaseFont.COURIER, BaseFont.COURIER_BOLD, BaseFont.COURIER_OBLIQUE, BaseFont.COURIER_BOLDOBLIQUE },
            new[] { BaseFont.HELVETICA, BaseFont.HELVETICA_BOLD, BaseFont.HELVETICA_OBLIQUE, BaseFont.HELVETICA_BOLDOBLIQUE },
            new[] { BaseFont.TIMES_ROMAN, BaseFont.TIMES_BOLD, BaseFont.TIMES_ITALIC, BaseFont.TIMES_BOLDITALIC }
        };

        private readonly string[] familia;

        public FontDef(Report report, StandardFont standardFont) : this(report, standardFont.ToString())
        {
        }

        /// <summary>
        /// A standard family by name (Courier, Helvetica, Times); any other name gives Courier.
        /// </summary>
        public FontDef(Report report, string sFontName)
        {
            var nomeFamilia = (sFontName ?? string.Empty).Split('-', ' ')[0];
            familia = Familias.FirstOrDefault(f => string.Equals(f[0].Split('-')[0], nomeFamilia, StringComparison.OrdinalIgnoreCase)) ?? Familias[0];
        }

        internal BaseFont ObterBaseFont(bool negrito, bool italico)
        {
            var nome = familia[(negrito ? 1 : 0) + (italico ? 2 : 0)];
            return BaseFont.CreateFont(nome, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
        }
    }

    public class FontProp
    {
        private readonly FontDef fontDef;

        public FontProp(FontDef fontDef, double rSize, Color color)
        {
            this.fontDef = fontDef;
            Tamanho = rSize;
            Cor = color;
        }

        internal double Tamanho { get; private set; }
        public bool bBold { get; set; }
        public bool bItalic { get; set; }
        public bool bUnderline { get; set; }
        internal Color Cor { get; private set; }

        internal BaseFont ObterBaseFont()
        {
            return fontDef.ObterBaseFont(bBold, bItalic);
        }
    }

    public class PenProp
    {
        public PenProp(Report report, double rWidth)
        {
            largura = rWidth;
        }

        private readonly double largura;

        internal void Aplicar(PdfContentByte cb)
        {
            cb.SetRgbColorStroke(0, 0, 0);
            cb.SetLineWidth((float)largura);
        }
    }
}

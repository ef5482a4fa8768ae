// Stand-in for Root.Reports (Report.NET; package not served): Report, PdfFormatter and Page as
// PrintService.ImpressaoGDI calls them. Coordinates are points on an A4 page, origin at the top-left corner
// and y growing downwards; iTextSharp.LGPLv2.Core writes the PDF.
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Root.Reports
{
    public class Report
    {
        internal readonly List<Page> Paginas = new List<Page>();
        private readonly PdfFormatter formatter;

        public Report(PdfFormatter formatter)
        {
            this.formatter = formatter;
        }

        public void Save(string sFileName)
        {
            using (var arquivo = new FileStream(sFileName, FileMode.Create, FileAccess.Write))
            {
                formatter.Escrever(this, arquivo);
            }
        }
    }

    public class PdfFormatter
    {
        internal void Escrever(Report report, Stream destino)
        {
            var documento = new Document(PageSize.A4);
            var writer = PdfWriter.GetInstance(documento, destino);
            documento.Open();
            var altura = PageSize.A4.Height;

            for (var i = 0; i < report.Paginas.Count; i++)
            {
                if (i > 0)
                {
                    documento.NewPage();
                }

                foreach (var item in report.Paginas[i].Objetos)
                {
                    item.Item3.Escrever(writer.DirectContent, item.Item1, altura - item.Item2);
                }

                // Keeps a page that got no objects.
                writer.PageEmpty = false;
            }

            documento.Close();
        }
    }

    public class Page
    {
        internal readonly List<Tuple<double, double, RepObj>> Objetos = new List<Tuple<double, double, RepObj>>();

        public Page(Report report)
        {
            report.Paginas.Add(this);
        }

        /// <summary>
        /// Places the object with its bottom-left corner (a text's baseline start) at rX, rY.
        /// </summary>
        public void Add(double rX, double rY, RepObj repObj)
        {
            Objetos.Add(Tuple.Create(rX, rY, repObj));
        }
    }
}

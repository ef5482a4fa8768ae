/*
 * Prints a GDI document on a named Windows printer through System.Drawing.Printing. Enviar
 * configures a PrintDocument, keeps the document in an instance property and calls Print once per
 * copy. The framework then raises PrintPage for each page, and PrintText draws that page's text
 * cells with optional borders, full-width horizontal lines and centred images. The page counter
 * and DocumentoImpressaoGdi are state shared between Enviar and the event handler, and the counter
 * is reset to 1 before each Print.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Interfaces;
using Belririx.Core.Exceptions.BelririxCommons.Impressao;

namespace PrintService.ImpressaoGDI.Comunicador
{
    internal class ComunicadorImpressoraWindowsTermica : IComunicadorImpressoraGDI
    {
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created anew on each Enviar call and disposed in its finally block.
        /// </summary>
        private PrintDocument PrintDocument;
        public DocumentoImpressaoGDI DocumentoImpressaoGdi { get; private set; }
        /// <summary>
        /// 1-based number of the page that PrintText draws next.
        /// </summary>
        private int numeroPaginaSendoImpressa;

        public void Enviar(EntidadeImpressao entidadeImpressao, string nomeImpressora)
        {
            try
            {
                var documentoImpressao = entidadeImpressao as DocumentoImpressaoGDI;
                PrintDocument = new PrintDocument
                {
                    PrinterSettings = { PrinterName = nomeImpressora },
                    PrintController = new StandardPrintController()
                };
                logger.DebugFormat("Enviando documento GDI ID '{0}' para a impressora '{1}'", documentoImpressao.Identificacao, nomeImpressora);
                DocumentoImpressaoGdi = documentoImpressao;
                PrintDocument.DefaultPageSettings.Margins = documentoImpressao.Margem;
                // PrintText is attached before printing, so it draws every page of each copy.
                PrintDocument.PrintPage += PrintText;
                // An invalid printer name is caught through PrinterSettings.IsValid and raises
                // ImpressoraInexistenteInvalidaException instead of printing.
                if (PrintDocument.PrinterSettings.IsValid)
                {
                    int quantidadeDimpressões = 0;
                    // The do-while prints once and then once more per additional copy: with
                    // CopiasAdicionais = 2 the loop runs for counts 0, 1 and 2, giving three
                    // copies. Resetting the page counter before each Print makes every copy start
                    // at page 1.
                    do
                    {
                        numeroPaginaSendoImpressa = 1;
                        PrintDocument.Print();
                        quantidadeDimpressões++;
                    } while (quantidadeDimpressões <= documentoImpressao.CopiasAdicionais);
                }
                else
                    throw new ImpressoraInexistenteInvalidaException(nomeImpressora);
            }
            finally
            {
                PrintDocument.Dispose();
            }
        }

        /// <summary>
        /// PrintPage handler: draws the current page, then tells the framework whether another page
        /// follows.
        /// </summary>
        private void PrintText(object sender, PrintPageEventArgs ev)
        {

            // The page counter is 1-based while Paginas is indexed from 0.
            var indexPaginaSendoImpressa = numeroPaginaSendoImpressa - 1;
            var paginaImpressaoGdi = DocumentoImpressaoGdi.Paginas[indexPaginaSendoImpressa];

            const int posicaoMargemEsquerda = 1;
            // The full line width is the measured width of a string of CaracteresPorLinha 'W'
            // characters in the document font; cell widths are fractions of it.
            var larguraLinha = ev.Graphics.MeasureString("W".PadRight(DocumentoImpressaoGdi.CaracteresPorLinha, 'W'), DocumentoImpressaoGdi.FonteTexto);
            const int AJUSTE_PIXELS_LINHA_HORIZONTAL = 1;
            ImprimirTextosDaPagina(ev, paginaImpressaoGdi, posicaoMargemEsquerda, (int)larguraLinha.Width);
            // Horizontal lines end one unit beyond the measured text width.
            ImprimirLinhasHorizontaisDaPagina(ev, paginaImpressaoGdi, posicaoMargemEsquerda, (int)larguraLinha.Width + AJUSTE_PIXELS_LINHA_HORIZONTAL);
            ImprimirImagensDaPagina(ev, paginaImpressaoGdi);
            ControlarSeTemMaisPaginasParaImprimir(ev);
        }

        /// <summary>
        /// Each entry pairs a row of cells (Item1) with its vertical position (Item2); cells are
        /// laid left to right from the margin, each taking a share of the line width equal to
        /// TamanhoTexto over CaracteresPorLinha.
        /// </summary>
        private void ImprimirTextosDaPagina(PrintPageEventArgs ev, PaginaImpressaoGDI paginaImpressaoGdi, int posicaoMargemEsquerda, int larguraLinhaOcupadaPeloTexto)
        {
            foreach (var tupla in paginaImpressaoGdi.LinhasTexto)
            {
                float coluna = posicaoMargemEsquerda;
                foreach (var celula in tupla.Item1)
                {

                    // decimal.Divide keeps the fractional share: with TamanhoTexto 10 and 40
                    // characters per line the share is 0.25, so a 200-unit line gives a 50-unit
                    // cell.
                    var percentualTexto = (float)(decimal.Divide(celula.TamanhoTexto, DocumentoImpressaoGdi.CaracteresPorLinha));
                    var floatCelula = larguraLinhaOcupadaPeloTexto * percentualTexto;

                    var linha = tupla.Item2;
                    ev.Graphics.DrawString(celula.Texto, DocumentoImpressaoGdi.FonteTexto, Brushes.Black, coluna, linha);
                    // Border flags are tested independently, so any combination of sides can be
                    // drawn; vertical sides span one font height.
                    if ((celula.Borda & BordaFlags.Esquerda) == BordaFlags.Esquerda)
                        ev.Graphics.DrawLine(Pens.Black, coluna, linha, coluna, linha + DocumentoImpressaoGdi.FonteTexto.Height);
                    if ((celula.Borda & BordaFlags.Topo) == BordaFlags.Topo)
                        ev.Graphics.DrawLine(Pens.Black, coluna, linha, coluna + floatCelula, linha);
                    if ((celula.Borda & BordaFlags.Direita) == BordaFlags.Direita)
                        ev.Graphics.DrawLine(Pens.Black, coluna + floatCelula, linha, coluna + floatCelula, linha + DocumentoImpressaoGdi.FonteTexto.Height);
                    if ((celula.Borda & BordaFlags.Inferior) == BordaFlags.Inferior)
                        ev.Graphics.DrawLine(Pens.Black, coluna, linha + DocumentoImpressaoGdi.FonteTexto.Height, coluna + floatCelula, linha + DocumentoImpressaoGdi.FonteTexto.Height);


                    coluna += floatCelula;
                }
            }
        }

        private static void ImprimirLinhasHorizontaisDaPagina(PrintPageEventArgs ev, PaginaImpressaoGDI paginaImpressaoGdi, int posicaoMargemEsquerda, int posicaoMargemDireita)
        {
            foreach (var posicaoLinha in paginaImpressaoGdi.PosicoesLinhasHorizontais)
            {
                // Each stored position is truncated to an int row and drawn from the left margin
                // to the given right end.
                ev.Graphics.DrawLine(Pens.Black, new Point(posicaoMargemEsquerda, (int)posicaoLinha), new Point(posicaoMargemDireita, (int)posicaoLinha));
            }
        }

        private static void ImprimirImagensDaPagina(PrintPageEventArgs ev, PaginaImpressaoGDI paginaImpressaoGdi)
        {
            foreach (var tupla in paginaImpressaoGdi.Imagens)
            {
                var imagem = tupla.Item1;
                // Images are centred on the page bounds at their own size: a 300-wide image on an
                // 800-wide page starts at x = 250, with Item2 as its vertical position.
                ev.Graphics.DrawImage(imagem, new Rectangle((ev.PageBounds.Width - imagem.Width) / 2, (int)tupla.Item2, imagem.Width, imagem.Height));
            }
        }

        /// <summary>
        /// Advances the counter only while pages remain: a 3-page document sets HasMorePages after
        /// pages 1 and 2 and clears it after page 3.
        /// </summary>
        private void ControlarSeTemMaisPaginasParaImprimir(PrintPageEventArgs ev)
        {
            if (DocumentoImpressaoGdi.Paginas.Count > numeroPaginaSendoImpressa)
            {
                ev.HasMorePages = true;
                numeroPaginaSendoImpressa = numeroPaginaSendoImpressa + 1;
            }
            else ev.HasMorePages = false;
        }
    }
}

/*
 * Prints a GDI document on a named Windows printer and draws each page inside a boxed text area
 * centered on the page. Enviar sets up a new PrintDocument, hooks PrintText to its PrintPage event
 * and calls Print once per copy. The print system then calls PrintText once for each page. The
 * page counter field is the state they share: Enviar resets it to 1 before every copy, and
 * ControlarSeTemMaisPaginasParaImprimir advances it while pages remain. Each page is drawn in a
 * fixed order: frame, page number, text cells, horizontal rules, then images.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using Belririx.Core.Exceptions.BelririxCommons.Impressao;
using log4net;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Interfaces;
using EntidadeImpressao = PrintService.Dominio.Entidades.EntidadeImpressao;

namespace PrintService.ImpressaoGDI.Comunicador
{
    /// <summary>
    /// The document and the page counter are instance fields that PrintText reads, so an instance
    /// holds the state of one job at a time.
    /// </summary>
    internal class ComunicadorImpressoraWindowsLayoutA4 : IComunicadorImpressoraGDI
    {
        #region Atributos

        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 1-based number of the page the next PrintPage event draws; PrintText subtracts 1 from it
        /// to index Paginas.
        /// </summary>
        private int numeroPaginaSendoImpressa;

        /// <summary>
        /// A new one is created on every Enviar call and disposed when that call ends.
        /// </summary>
        public PrintDocument PrintDocument;

        #endregion

        #region Propriedades

        /// <summary>
        /// Set by Enviar before printing so the PrintPage handlers can read the pages, font and
        /// layout.
        /// </summary>
        public DocumentoImpressaoGDI DocumentoImpressaoGdi { get; private set; }

        #endregion

        #region Contrutor

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Prints CopiasAdicionais + 1 copies, or throws ImpressoraInexistenteInvalidaException
        /// when the printer settings are not valid.
        /// </summary>
        public void Enviar(EntidadeImpressao entidadeImpressao, string nomeImpressora)
        {
            try
            {
                var documentoImpressaoGdi = entidadeImpressao as DocumentoImpressaoGDI;

                // StandardPrintController prints without showing a progress dialog.
                PrintDocument = new PrintDocument
                                    {
                                        PrinterSettings =
                                            {
                                                PrinterName = nomeImpressora
                                            },
                                        PrintController = new StandardPrintController()
                                    };

                logger.DebugFormat("Enviando documento GDI ID '{0}' para a impressora '{1}'", documentoImpressaoGdi.Identificacao, nomeImpressora);

                DocumentoImpressaoGdi = documentoImpressaoGdi;
                // The handler goes on a newly created PrintDocument, so each page event calls it
                // only once.
                PrintDocument.PrintPage += PrintText;
                // Margins come from the document, and the frame's top edge is drawn later at
                // Margins.Top.
                PrintDocument.DefaultPageSettings.Margins = documentoImpressaoGdi.Margem;

                if (PrintDocument.PrinterSettings.IsValid)
                {
                    var copias = 0;
                    // The do-while always runs at least once: with CopiasAdicionais = 2, copias
                    // takes the values 0, 1 and 2, so Print runs three times.
                    do
                    {
                        // Reset before each Print so every copy starts at page 1; the PrintPage
                        // handler advances it during the job.
                        numeroPaginaSendoImpressa = 1;

                        PrintDocument.Print();

                        copias++;
                    } while (copias <= documentoImpressaoGdi.CopiasAdicionais);
                }
                else
                {
                    throw new ImpressoraInexistenteInvalidaException(nomeImpressora);
                }
            }
            finally
            {
                // Runs both after a normal print and when the invalid-printer exception is thrown.
                PrintDocument.Dispose();
            }
        }

        #endregion

        #region Metodos Privados

        /// <summary>
        /// Draws one page. The width of the text box is the measured width of CaracteresPorLinha
        /// 'W' characters in the document font, which serves as an estimate for a full line.
        /// </summary>
        private void PrintText(object sender, PrintPageEventArgs ev)
        {
            var indicePaginaSendoImpressa = numeroPaginaSendoImpressa - 1;
            var paginaImpressaoGdi = DocumentoImpressaoGdi.Paginas[indicePaginaSendoImpressa];
            var larguraLinhaMaxima = DocumentoImpressaoGdi.CaracteresPorLinha;

            var tamanhoStringFake = ev.Graphics.MeasureString("W".PadRight(larguraLinhaMaxima, 'W'), DocumentoImpressaoGdi.FonteTexto);

            // Centers the box on TamanhoPagina.Width, then subtracts HardMarginX to move the page
            // position into the Graphics coordinates, which start at the printable area. Example:
            // width 827, measured 600 and HardMarginX 20 give (827 - 600) / 2 - 20 = 93.5,
            // truncated to 93.
            var posicaoMargemEsquerda = (int)((DocumentoImpressaoGdi.TamanhoPagina.Width - tamanhoStringFake.Width) / 2 - PrintDocument.DefaultPageSettings.HardMarginX);
            var larguraLinhaOcupadaPeloTexto = (int)tamanhoStringFake.Width;

            // The lowest content on the page sets where the frame's bottom edge goes.
            var posicaoUltimaLinha = ObterPosicaoUltimaLinhaDaPagina(paginaImpressaoGdi);
            var posicaoMargemDireita = larguraLinhaOcupadaPeloTexto + posicaoMargemEsquerda;

            ImprimirMargensPagina(ev,
                                  posicaoMargemEsquerda,
                                  posicaoMargemDireita,
                                  posicaoUltimaLinha);

            ImprimirPaginador(ev, posicaoMargemDireita);

            ImprimirTextosDaPagina(ev,
                                   paginaImpressaoGdi,
                                   posicaoMargemEsquerda,
                                   larguraLinhaOcupadaPeloTexto);

            ImprimirLinhasHorizontaisDaPagina(ev,
                                              paginaImpressaoGdi,
                                              posicaoMargemEsquerda,
                                              posicaoMargemDireita);

            ImprimirImagensDaPagina(ev, paginaImpressaoGdi);

            ControlarSeTemMaisPaginasParaImprimir(ev);
        }

        /// <summary>
        /// Returns the largest of three values: the bottom of the last image (its Y plus its
        /// height), the Y of the last text line, and the last horizontal rule. Only the last entry
        /// of each list is read, and an empty list counts as 0.
        /// </summary>
        private static float ObterPosicaoUltimaLinhaDaPagina(PaginaImpressaoGDI paginaImpressaoGdi)
        {
            var posicaoUltimaLinhaImagens = paginaImpressaoGdi.Imagens.Any()
                                                ? paginaImpressaoGdi.Imagens.Last().Item2 + paginaImpressaoGdi.Imagens.Last().Item1.Height
                                                : 0;

            var posicaoUltimaLinhaTexto = paginaImpressaoGdi.LinhasTexto.Any()
                                              ? paginaImpressaoGdi.LinhasTexto.Last().Item2
                                              : 0;

            var posicaoUltimaLinhaHorizontal = paginaImpressaoGdi.PosicoesLinhasHorizontais.Any()
                                                   ? paginaImpressaoGdi.PosicoesLinhasHorizontais.Last()
                                                   : 0;

            return Math.Max(Math.Max(posicaoUltimaLinhaTexto, posicaoUltimaLinhaImagens), posicaoUltimaLinhaHorizontal);
        }

        private void ImprimirMargensPagina(PrintPageEventArgs ev, int posicaoMargemEsquerda, int posicaoMargemDireita, float posicaoUltimaLinha)
        {
            var alturaPaginador = DocumentoImpressaoGdi.FonteTexto.Height;

            // The bottom edge is one font height below the last content, which leaves room for the
            // text of that last line.
            var posicaoFundoPagina = posicaoUltimaLinha + alturaPaginador;
            var posicaoTopoPagina = PrintDocument.DefaultPageSettings.Margins.Top;

            ev.Graphics.DrawLine(Pens.Black, posicaoMargemEsquerda, posicaoTopoPagina, posicaoMargemDireita, posicaoTopoPagina);
            ev.Graphics.DrawLine(Pens.Black, posicaoMargemEsquerda, posicaoTopoPagina, posicaoMargemEsquerda, posicaoFundoPagina);
            ev.Graphics.DrawLine(Pens.Black, posicaoMargemDireita, posicaoTopoPagina, posicaoMargemDireita, posicaoFundoPagina);
            ev.Graphics.DrawLine(Pens.Black, posicaoMargemEsquerda, posicaoFundoPagina, posicaoMargemDireita, posicaoFundoPagina);
        }

        private void ImprimirPaginador(PrintPageEventArgs ev, int posicaoMargemDireita)
        {
            var alturaPaginador = DocumentoImpressaoGdi.FonteTexto.Height;
            var numeroTotalPaginas = DocumentoImpressaoGdi.Paginas.Count;

            // Far alignment makes the "n/total" text end at the frame's right edge, one font
            // height below the top of the Graphics area; for example, page 2 of 5 shows 2/5.
            ev.Graphics.DrawString(string.Format("{0}/{1}", numeroPaginaSendoImpressa, numeroTotalPaginas),
                                   DocumentoImpressaoGdi.FonteTexto,
                                   Brushes.Black,
                                   posicaoMargemDireita,
                                   alturaPaginador,
                                   new StringFormat
                                   {
                                       Alignment = StringAlignment.Far
                                   });
        }

        /// <summary>
        /// Draws each text line from left to right, giving every cell a share of the box width in
        /// proportion to its TamanhoTexto.
        /// </summary>
        private void ImprimirTextosDaPagina(PrintPageEventArgs ev, PaginaImpressaoGDI paginaImpressaoGdi, int posicaoMargemEsquerda, int larguraLinhaOcupadaPeloTexto)
        {
            foreach (var celulaLinhaTexto in paginaImpressaoGdi.LinhasTexto)
            {
                var posicaoEsquerdaColunaAtual = (float)posicaoMargemEsquerda;

                foreach (var celulaTexto in celulaLinhaTexto.Item1)
                {
                    // Example: TamanhoTexto 20 with CaracteresPorLinha 80 gives 0.25, so a box 600
                    // wide gets a cell 150 wide.
                    var proporcao = (float)((decimal)celulaTexto.TamanhoTexto / DocumentoImpressaoGdi.CaracteresPorLinha);
                    var larguraCelulaTexto = larguraLinhaOcupadaPeloTexto * proporcao;

                    // All cells on a line share the line's Y value from Item2.
                    var posicaoTextoQuebraLinha = celulaLinhaTexto.Item2;

                    ev.Graphics.DrawString(celulaTexto.Texto, DocumentoImpressaoGdi.FonteTexto, Brushes.Black, posicaoEsquerdaColunaAtual, posicaoTextoQuebraLinha);

                    // Borda is a bit mask: each BordaFlags bit that is set draws one side of the
                    // cell, and the cell is treated as one font height tall.
                    if (((int)celulaTexto.Borda & (int)BordaFlags.Esquerda) != 0)
                    {
                        ev.Graphics.DrawLine(Pens.Black,
                                             posicaoEsquerdaColunaAtual,
                                             posicaoTextoQuebraLinha,
                                             posicaoEsquerdaColunaAtual,
                                             posicaoTextoQuebraLinha + DocumentoImpressaoGdi.FonteTexto.Height);
                    }
                    if (((int)celulaTexto.Borda & (int)BordaFlags.Topo) != 0)
                    {
                        ev.Graphics.DrawLine(Pens.Black,
                                             posicaoEsquerdaColunaAtual,
                                             posicaoTextoQuebraLinha,
                                             posicaoEsquerdaColunaAtual + larguraCelulaTexto,
                                             posicaoTextoQuebraLinha);
                    }
                    if (((int)celulaTexto.Borda & (int)BordaFlags.Direita) != 0)
                    {
                        ev.Graphics.DrawLine(Pens.Black,
                                             posicaoEsquerdaColunaAtual + larguraCelulaTexto,
                                             posicaoTextoQuebraLinha,
                                             posicaoEsquerdaColunaAtual + larguraCelulaTexto,
                                             posicaoTextoQuebraLinha + DocumentoImpressaoGdi.FonteTexto.Height);
                    }
                    if (((int)celulaTexto.Borda & (int)BordaFlags.Inferior) != 0)
                    {
                        ev.Graphics.DrawLine(Pens.Black,
                                             posicaoEsquerdaColunaAtual,
                                             posicaoTextoQuebraLinha + DocumentoImpressaoGdi.FonteTexto.Height,
                                             posicaoEsquerdaColunaAtual + larguraCelulaTexto,
                                             posicaoTextoQuebraLinha + DocumentoImpressaoGdi.FonteTexto.Height);
                    }

                    // The next cell starts where this one ends, so widths add up along the line.
                    posicaoEsquerdaColunaAtual += larguraCelulaTexto;
                }
            }
        }

        /// <summary>
        /// Each position is a Y value, truncated to int, and each rule spans the full width of the
        /// frame.
        /// </summary>
        private static void ImprimirLinhasHorizontaisDaPagina(PrintPageEventArgs ev, PaginaImpressaoGDI paginaImpressaoGdi, int posicaoMargemEsquerda, int posicaoMargemDireita)
        {
            foreach (var posicaoLinhaHorizontal in paginaImpressaoGdi.PosicoesLinhasHorizontais)
            {
                var pontoInicial = new Point(posicaoMargemEsquerda, (int)posicaoLinhaHorizontal);
                var pontoFinal = new Point(posicaoMargemDireita, (int)posicaoLinhaHorizontal);

                ev.Graphics.DrawLine(Pens.Black, pontoInicial, pontoFinal);
            }
        }

        private static void ImprimirImagensDaPagina(PrintPageEventArgs ev, PaginaImpressaoGDI paginaImpressaoGdi)
        {
            foreach (var imagemTupla in paginaImpressaoGdi.Imagens)
            {
                var imagem = imagemTupla.Item1;

                // Images are centered on the full page width (PageBounds), not on the text box,
                // and are drawn at Item2 with their own Width and Height values.
                ev.Graphics.DrawImage(imagem,
                                      new Rectangle((ev.PageBounds.Width - imagem.Width) / 2, (int)imagemTupla.Item2, imagem.Width, imagem.Height));
            }
        }

        /// <summary>
        /// Tells the print system whether to raise PrintPage again and, when it will, moves the
        /// counter on. With 3 pages the counter goes 1, 2, 3, and the call on page 3 sets
        /// HasMorePages to false.
        /// </summary>
        private void ControlarSeTemMaisPaginasParaImprimir(PrintPageEventArgs ev)
        {
            if (DocumentoImpressaoGdi.Paginas.Count > numeroPaginaSendoImpressa)
            {
                ev.HasMorePages = true;
                numeroPaginaSendoImpressa++;
            }
            else
            {
                ev.HasMorePages = false;
            }
        }

        #endregion
    }
}

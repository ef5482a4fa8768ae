/*
 * Builds PDF files from print objects, either by stamping text, images, barcodes, QR codes,
 * boletos, lines and watermarks onto generated pages or by joining PDFs supplied as Base64.
 * Page-based output happens in two passes. CriarArquivoPdfLeitura first lays down one page per
 * copy, taken from a template or left blank. GerarApartirDasPaginas then walks the same pages and
 * copies in the same order to draw each item, so both passes must keep that order. Page-based
 * output comes first, followed by any supplied PDFs. AgruparPDF can then pack many results into
 * several numbered files by a byte limit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Boleto.Dominio.Entidades;
using Boleto.Dominio.Servicos;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
using Belririx.Core.Extensions;
using Belririx.Core._4._0.Extensions;
using Belririx.EDocsPack.Artefatos;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.qrcode;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Enum;
using PrintService.Dominio.Servico;
using PrintService.Impressao.Factory;
using Font = iTextSharp.text.Font;
using Image = iTextSharp.text.Image;
using Rectangle = iTextSharp.text.Rectangle;
using PdfReader = iTextSharp.text.pdf.PdfReader;
using PdfWriter = iTextSharp.text.pdf.PdfWriter;

namespace PrintService.Impressao.Gerador
{
    public class GeradorPdf : IGeradorPdf
    {
        /// <summary>
        /// Produces the boleto image for Boleto items. The barcode and QR factories are created
        /// here rather than injected.
        /// </summary>
        private readonly IGeradorBoleto geradorBoleto;
        private readonly CodigoBarrasFactory codigoBarrasFactory;
        private readonly NivelCorrecaoErroQrCodeFactory nivelCorrecaoErroQrCodeFactory;

        public GeradorPdf(IGeradorBoleto geradorBoleto)
        {
            this.geradorBoleto = geradorBoleto;
            codigoBarrasFactory = new CodigoBarrasFactory();
            nivelCorrecaoErroQrCodeFactory = new NivelCorrecaoErroQrCodeFactory();
        }

        /// <summary>
        /// When both page data and supplied PDFs are present, the stamped pages come first and the
        /// decoded PDFs follow in list order.
        /// </summary>
        public Arquivo GerarArquivo(ObjetoImpressao objetoImpressao)
        {
            Arquivo arquivo = null;
            
            if (objetoImpressao.TemPaginaImpressao)
            {
                arquivo = GerarApartirDasPaginas(objetoImpressao);
            }
            if(objetoImpressao.TemDocumentosImpressaoPDF)
            {
                // Starts empty so the first merge copies only the first decoded PDF, since
                // ConcatenarBytesArquivo skips an empty part.
                byte[] conteudo = new byte[0];
                
                foreach (var documentoImpressaoPdf in objetoImpressao.DocumentosImpressaoPDF)
                {
                    // Each entry must hold a whole PDF in Base64; Convert.FromBase64String throws
                    // on malformed text.
                    var conteudoByte = Convert.FromBase64String(documentoImpressaoPdf.ConteudoPDFBase64);

                    conteudo = ConcatenarBytesArquivo(conteudo, conteudoByte);
                }

                if(arquivo != null)
                    conteudo = ConcatenarBytesArquivo(arquivo.Conteudo.ToByteArray(), conteudo);

                return new Arquivo(objetoImpressao.NomeDocumento, conteudo);
            }

          
            return new Arquivo(objetoImpressao.NomeDocumento, arquivo.Conteudo);
        }

        /// <summary>
        /// Concatenates every object's result into one document in list order, with no size limit.
        /// </summary>
        public Arquivo GerarArquivo(IList<ObjetoImpressao> objetosImpressao, string nomeArquivo)
        {
            var conteudo = new byte[0];

            foreach (var objetoImpressao in objetosImpressao)
            {
                var arquivo = GerarArquivo(objetoImpressao);

                conteudo = ConcatenarBytesArquivo(conteudo, arquivo.Conteudo.ToByteArray());
            }

            return new Arquivo(nomeArquivo, conteudo);
        }

        /// <summary>
        /// Each object becomes its own PDF first; AgruparPDF then packs them into files of at most
        /// tamanhoMaximo input bytes each.
        /// </summary>
        public List<Arquivo> GerarArquivo(IList<ObjetoImpressao> objetosImpressao, long tamanhoMaximo, string nomeArquivo)
        {
            var arquivosPdf = new List<Arquivo>();

            foreach (var objetoImpressao in objetosImpressao)
            {
                arquivosPdf.Add(GerarArquivo(objetoImpressao));
            }

            return AgruparPDF(arquivosPdf, tamanhoMaximo, nomeArquivo);
        }

        /// <summary>
        /// The new document holds part 1's pages followed by part 2's pages. An empty part is
        /// skipped because PdfReader cannot parse zero bytes.
        /// </summary>
        private byte[] ConcatenarBytesArquivo(byte[] conteudoParte1, byte[] conteudoParte2)
        {
            // Each call writes a fresh document, so a loop of N merges re-imports all earlier
            // pages every time.
            using (var streamConteudoAgrupado = new MemoryStream())
            {
                var document = new Document();
	            var pdfWriter = PdfWriter.GetInstance(document, streamConteudoAgrupado);

	            document.Open();
	            var pdfContentByte = pdfWriter.DirectContent;

	            // Seta a página  do PDF do conteúdo 1
	            if (conteudoParte1.Length > 0)
	                EscrevePagina(conteudoParte1, document, pdfWriter, pdfContentByte);

	            // Seta a página  do PDF do conteúdo 2
	            if (conteudoParte2.Length > 0)
	                EscrevePagina(conteudoParte2, document, pdfWriter, pdfContentByte);
                
                document.Close();

                return streamConteudoAgrupado.ToArray();
            }
        }

        /// <summary>
        /// Page numbers in the stamper line up with copies: pages with 2 and 1 copies give stamped
        /// pages 1–2 for the first and page 3 for the second.
        /// </summary>
        private Arquivo GerarApartirDasPaginas(ObjetoImpressao objetoImpressao)
        {
            using (var streamPdfLeituraPrincipal = new MemoryStream(CriarArquivoPdfLeitura(objetoImpressao)))
            using(var streamPrincipalArquivoPdf = new MemoryStream())
            {
                var pdfLeituraPrincipal = new PdfReader(streamPdfLeituraPrincipal);
                // FormFlattening turns any template form fields into fixed page content.
                var pdfStamperPrincipal = new PdfStamper(pdfLeituraPrincipal, streamPrincipalArquivoPdf) { FormFlattening = true };   

                int contadorCopia = 1;

                for (int j = 1; j <= objetoImpressao.PaginaImpressao.Count; j++)
                {
                    //replica a impressao para N copias
                    for (int i = 0; i < objetoImpressao.PaginaImpressao[j-1].NumeroCopias; i++)
                    {
                        // Over-content draws on top of the template; under-content, used only for
                        // watermarks, draws behind it.
                        PdfContentByte escritor = pdfStamperPrincipal.GetOverContent(contadorCopia);
                        PdfContentByte escritorFundo = pdfStamperPrincipal.GetUnderContent(contadorCopia);

                        foreach (var informacaoImpressao in objetoImpressao.PaginaImpressao[j-1].InformacoesImpressao)
                        {
                            switch (informacaoImpressao.TipoConteudo)
                            {
                                case TipoConteudoImpressao.Texto:
                                    EscreverTextoNoPdf(escritor, informacaoImpressao);
                                    break;
                                case TipoConteudoImpressao.TextoQuebra:
                                    EscreverTextoQuebraNoPdf(escritor, informacaoImpressao);
                                    break;
                                case TipoConteudoImpressao.Imagem:
                                    EscreverImagemNoPdf(escritor, informacaoImpressao);
                                    break;
                                case TipoConteudoImpressao.CodigoDeBarras:
                                    EscreverCodigoDeBarras(escritor, informacaoImpressao);
                                    break;
                                case TipoConteudoImpressao.Tracejado:
                                    EscreverTracejado(escritor, informacaoImpressao);
                                    break;
                                case TipoConteudoImpressao.Boleto:
                                    EscreverBoleto(escritor, informacaoImpressao);
                                    break;
                                case TipoConteudoImpressao.MarcaDagua:
                                    EscreverMarcaDagua(escritorFundo, informacaoImpressao);
                                    break;
                                case TipoConteudoImpressao.LinhaContinua:
                                    EscreverLinhaContinua( escritor, informacaoImpressao);
                                    break;
                                case TipoConteudoImpressao.QrCode:
                                    this.EscreverQrCode(escritor, informacaoImpressao);
                                    break;
                                default:
                                    // Any content type without a case here stops the whole
                                    // document with an exception.
                                    throw new Exception("Tipo do conteúdo de impressão não implementado");
                            }
                        }

                        contadorCopia++;
                    }
                }

                // The stamper writes its output only when closed, so it must close before the
                // stream is read below.
                pdfStamperPrincipal.Close();
                pdfLeituraPrincipal.Close();

                return new Arquivo(objetoImpressao.NomeDocumento, streamPrincipalArquivoPdf.ToArray());
            }
        }

        /// <summary>
        /// Packs the PDFs into numbered output files by their summed input size, copying every page
        /// and keeping each page's own size.
        /// </summary>
        public static List<Arquivo> AgruparPDF(List<Arquivo> arquivosPdf, long tamanhoMaximo, string nomeArquivo)
        {
            var novoArquivo = arquivosPdf;

            var streamConteudoAgrupado = new MemoryStream();

            var document = new Document();

            var pdfWriter = PdfWriter.GetInstance(document, streamConteudoAgrupado);
            // One-based number of the output file being filled; it names the file through
            // FormatarNomeArquivo.
            int c = 1;

            document.Open();

            var contentByte = pdfWriter.DirectContent;

            var arquivosRetorno = new List<Arquivo>();

            //interador pdf.        
            long tamanho = 0;
            foreach (var v in novoArquivo)
            {
                // Starts a new output file when adding this PDF would pass the limit. Example with
                // a limit of 100 and sizes 60, 50, 30: the first file holds 60, the second holds
                // 50 and 30. The tamanho != 0 check lets a single PDF over the limit still go
                // alone into its own file.
                if ((tamanho != 0) && ((tamanho + v.Conteudo.Length) > tamanhoMaximo))
                {
                    document.Close();
                    // Files closed here are always numbered, as in "nome_1.pdf".
                    arquivosRetorno.Add(new Arquivo(FormatarNomeArquivo(nomeArquivo, c, false), streamConteudoAgrupado.ToArray()));

                    streamConteudoAgrupado = new MemoryStream();
                    document = new Document();
                    pdfWriter = PdfWriter.GetInstance(document, streamConteudoAgrupado);
                    document.Open();
                    contentByte = pdfWriter.DirectContent;

                    tamanho = 0;
                    c += 1;
                }

                PdfReader readerinfo = new PdfReader(v.Conteudo);

                for (int page = 1; page <= readerinfo.NumberOfPages; page++)
                {
                    var rotation = readerinfo.GetPageRotation(page);
                    // The size must be set before NewPage so the new page takes this page's
                    // dimensions.
                    document.SetPageSize(readerinfo.GetPageSizeWithRotation(page));
                    document.NewPage();

                    var pagina = pdfWriter.GetImportedPage(readerinfo, page);

                    //para imprimir a Nota Fiscal de rotacao
                    if (rotation == 90 || rotation == 270)
                    {
                        // The matrix sends a point (x, y) of the imported page to (y, H − x),
                        // where H is the rotated height. This gives a quarter turn and shifts the
                        // content back into the page.
                        contentByte.AddTemplate(pagina, 0, -1f, 1f, 0, 0, readerinfo.GetPageSizeWithRotation(page).Height);
                    }
                    else
                    {
                        contentByte.AddTemplate(pagina, 1f, 0, 0, 1f, 0, 0);
                    }
                }

                // The count uses each input file's byte length, not the size of the merged output.
                tamanho += v.Conteudo.Length;
            }

            //fecha o document.
            document.Close();

            // The last group is always added. It keeps the plain name only if no split happened,
            // so one file gives "nome.pdf" and three give "nome_1", "nome_2", "nome_3".
            arquivosRetorno.Add(new Arquivo(FormatarNomeArquivo(nomeArquivo, c, true), streamConteudoAgrupado.ToArray()));

            return arquivosRetorno;
        }

        /// <summary>
        /// Appends every page of the given PDF to the open document, using the same size and
        /// rotation handling as AgruparPDF.
        /// </summary>
        private static void EscrevePagina(byte[] conteudoProximaPagina, Document document, PdfWriter pdfWriter, PdfContentByte pdfContentByte)
        {
            PdfReader readerinfo = new PdfReader(conteudoProximaPagina);

            for (int pagina = 1; pagina <= readerinfo.NumberOfPages; pagina++)
            {
                var rotation = readerinfo.GetPageRotation(pagina);
                document.SetPageSize(readerinfo.GetPageSizeWithRotation(pagina));
                document.NewPage();

                var paginaImportada = pdfWriter.GetImportedPage(readerinfo, pagina);

                //para imprimir a Nota Fiscal de rotacao
                if (rotation == 90 || rotation == 270)
                {
                    pdfContentByte.AddTemplate(paginaImportada, 0, -1f, 1f, 0, 0, readerinfo.GetPageSizeWithRotation(pagina).Height);
                }
                else
                {
                    pdfContentByte.AddTemplate(paginaImportada, 1f, 0, 0, 1f, 0, 0);
                }
            }
        }

        /// <summary>
        /// FileInfo.Name drops any folder from the path, so only the bare file name comes back.
        /// Example: "relatorio.pdf" with 2 gives "relatorio_2.pdf".
        /// </summary>
        private static string FormatarNomeArquivo(string nomeArquivo, int numeroArquivos, bool isUltimo)
        {
            var fileInfo = new FileInfo(nomeArquivo);

            string extensao = fileInfo.Extension;
            string nomeArquivoSemExtensao = fileInfo.Name.Replace(extensao, "");

            if (isUltimo && numeroArquivos == 1)
            {
                return string.Format("{0}{1}", nomeArquivoSemExtensao, extensao);
            }
            else
            {
                return string.Format("{0}_{1}{2}", nomeArquivoSemExtensao, numeroArquivos, extensao);
            }
        }

        /// <summary>
        /// Builds the base document the stamper draws on: one page per copy of each
        /// PaginaImpressao, in list order. The first page's size is used only to create the
        /// document, because PdfCopy keeps each imported page's own size.
        /// </summary>
        private static byte[] CriarArquivoPdfLeitura(ObjetoImpressao objetoImpressao)
        {
            using (var streamArquivoPdf = new MemoryStream())
            {
                 Rectangle tamanhoPagina = ObterTamanhoPagina(objetoImpressao.PaginaImpressao[0]);
                //Cria o document pra conter todas as imagens
                using (var documentoPdf = new Document(tamanhoPagina))
                using (var copiarPdf = new PdfCopy(documentoPdf, streamArquivoPdf))
                {
                    foreach (var paginaImpressaoAtualizar in objetoImpressao.PaginaImpressao)
                    {
                        //cria as imagens na primeira interacao do indice atual
                        for (int j = 0; j < paginaImpressaoAtualizar.NumeroCopias; j++)
                        {
                            //Carrega arquivos de Templates
                            if (!string.IsNullOrEmpty(paginaImpressaoAtualizar.Template))
                            {
                                // Templates are read from the Artefatos template store by name,
                                // and the page at index Pagina is imported.
                                using (var readerTemplate = Artefatos.Templates.Obter(paginaImpressaoAtualizar.Template).Conteudo)
                                {
                                    PdfReader leitorPdf = new PdfReader(readerTemplate);

                                    // The document is opened lazily, just before the first page is
                                    // added.
                                    if (!documentoPdf.IsOpen())
                                        documentoPdf.Open();
                                    var pagina = copiarPdf.GetImportedPage(leitorPdf, paginaImpressaoAtualizar.Pagina);
                                    copiarPdf.AddPage(pagina);

                                    leitorPdf.Close();
                                }
                            }
                            else
                            {
                                using (var streamTemporario = new MemoryStream())
                                {
                                    // Without a template, a blank page is made at this page's own
                                    // size in a temporary PDF, then imported.
                                    tamanhoPagina = ObterTamanhoPagina(paginaImpressaoAtualizar);

                                    using (var documentoTemporario = new Document(tamanhoPagina))
                                    {
                                        PdfWriter.GetInstance(documentoTemporario, streamTemporario);

                                        documentoTemporario.Open();

                                        try
                                        {
                                            //Cria uma página em branco
                                            documentoTemporario.Add(new Rectangle(tamanhoPagina));
                                        }
                                        finally
                                        {
                                            documentoTemporario.Close();
                                        }
                                    }

                                    //Lê documento temporario

                                    var leitorPdf = new PdfReader(streamTemporario.ToArray());

                                    try
                                    {
                                        if (!documentoPdf.IsOpen())
                                            documentoPdf.Open();

                                        var pagina = copiarPdf.GetImportedPage(leitorPdf, 1);
                                        copiarPdf.AddPage(pagina);
                                    }
                                    finally
                                    {
                                        leitorPdf.Close();
                                    }
                                }

                               
                            }
                        }
                    }
                }

                return streamArquivoPdf.ToArray();
            }
        }

        /// <summary>
        /// Uses the custom size only when both dimensions are positive, otherwise A4; the values
        /// are in PDF points.
        /// </summary>
        private static Rectangle ObterTamanhoPagina(PaginaImpressao paginaImpressao)
        {
            Rectangle tamanhoPagina;

            if (paginaImpressao.AlturaTemplate > 0
                && paginaImpressao.LarguraTemplate > 0 )
            {
                //Calcula o Tamanho do Documento
                tamanhoPagina = new Rectangle(0f, 0f, paginaImpressao.LarguraTemplate, paginaImpressao.AlturaTemplate);                               
            }
            else
            {
                //Calcula o Tamanho do Documento - Design padrão é A4
                tamanhoPagina = PageSize.A4;
            }

            return tamanhoPagina;
        }

        /// <summary>
        /// Writes one line at (PosicaoX, PosicaoY) with the alignment and rotation in degrees,
        /// using a CP1252 font that is not embedded; there is no wrapping.
        /// </summary>
        private static void EscreverTextoNoPdf(PdfContentByte escritor, InformacaoImpressao informacaoImpressao)
        {
            var fonte = BaseFont.CreateFont(informacaoImpressao.TipoFonte.ObterValorString(), BaseFont.CP1252, BaseFont.NOT_EMBEDDED);

            escritor.BeginText();
            escritor.SetFontAndSize(fonte, informacaoImpressao.TamanhoFonte);
            escritor.ShowTextAligned((int)informacaoImpressao.AlinhamentoConteudo, informacaoImpressao.Conteudo.ToString(), informacaoImpressao.PosicaoX, informacaoImpressao.PosicaoY, informacaoImpressao.Rotacao);
            escritor.EndText();
        }
        
        /// <summary>
        /// Wraps text inside a box from (X, Y − Altura) to (X + Largura, Y), so PosicaoY is the top
        /// edge. The line spacing equals the font size, and text that does not fit in the box is
        /// not shown.
        /// </summary>
        private static void EscreverTextoQuebraNoPdf(PdfContentByte escritor, InformacaoImpressao informacaoImpressao)
        {
            Font fonte = FontFactory.GetFont(informacaoImpressao.TipoFonte.ObterValorString(), BaseFont.CP1252, BaseFont.NOT_EMBEDDED, informacaoImpressao.TamanhoFonte);
            Chunk texto = new Chunk(informacaoImpressao.Conteudo.ToString(), fonte);

            ColumnText ct = new ColumnText(escritor);
            ct.SetSimpleColumn(new Phrase(texto), informacaoImpressao.PosicaoX, informacaoImpressao.PosicaoY, informacaoImpressao.PosicaoX + informacaoImpressao.Largura, informacaoImpressao.PosicaoY - informacaoImpressao.Altura, informacaoImpressao.TamanhoFonte, (int)informacaoImpressao.AlinhamentoConteudo);
            ct.Go();
        }
        
        /// <summary>
        /// Draws a horizontal dashed line, 3 units on and 3 off, of length Largura at height
        /// PosicaoY.
        /// </summary>
        private static void EscreverTracejado(PdfContentByte escritor, InformacaoImpressao informacaoImpressao)
        {
            escritor.SetLineDash(3, 3);
            escritor.SetLineWidth(0.25f);
            escritor.MoveTo(informacaoImpressao.PosicaoX, informacaoImpressao.PosicaoY);
            escritor.LineTo(informacaoImpressao.PosicaoX + informacaoImpressao.Largura, informacaoImpressao.PosicaoY);
            escritor.Stroke();
        }

        private static void EscreverImagemNoPdf(PdfContentByte escritor, InformacaoImpressao informacaoImpressao)
        {
            // Conteudo must be a Base64 string holding image data.
            byte[] data = Convert.FromBase64String((string)informacaoImpressao.Conteudo);
            var image = iTextSharp.text.Image.GetInstance(data);
            
            EscreverImagemNoPdf(escritor, informacaoImpressao, image);
        }
        private static void EscreverImagemNoPdf(PdfContentByte escritor, InformacaoImpressao informacaoImpressao, Image image)
        {
            // PosicaoY is the top edge, so the bottom sits at Y − Altura. The image is stretched
            // to exactly Largura × Altura without keeping its aspect ratio.
            image.SetAbsolutePosition(informacaoImpressao.PosicaoX, informacaoImpressao.PosicaoY - informacaoImpressao.Altura);
            image.ScaleAbsoluteHeight(informacaoImpressao.Altura);
            image.ScaleAbsoluteWidth(informacaoImpressao.Largura);

            escritor.AddImage(image);
        }
        
        private void EscreverCodigoDeBarras(PdfContentByte escritor, InformacaoImpressao informacaoImpressao)
        {
            // The factory picks the barcode type; the result is drawn as black bars on white and
            // then scaled like any image.
            var template = codigoBarrasFactory.Obter(informacaoImpressao.TipoCodigoBarras, informacaoImpressao.Conteudo.ToString());
            var cb = template.CreateTemplateWithBarcode(escritor, BaseColor.Black, BaseColor.White);

            var image = Image.GetInstance(cb);

            EscreverImagemNoPdf(escritor, informacaoImpressao, image);
        }

        private void EscreverQrCode(PdfContentByte escritor, InformacaoImpressao informacaoImpressao) 
        {
            var hintMap = new Dictionary<EncodeHintType, object>();
            ErrorCorrectionLevel errorCorrectionLevel = this.nivelCorrecaoErroQrCodeFactory.Obter(informacaoImpressao.NivelCorrecaoErroQrCode);
            hintMap.Add(EncodeHintType.ERROR_CORRECTION, errorCorrectionLevel);
            // Uses ISO-8859-1 when no encoding is given; the error correction level comes from the
            // factory.
            hintMap.Add(EncodeHintType.CHARACTER_SET, informacaoImpressao.Encoding ?? "ISO-8859-1");

            // Width and height are cut to whole numbers here, but the image is later scaled to the
            // exact Largura and Altura.
            var qrCode = new BarcodeQRCode(informacaoImpressao.Conteudo.ToString(), (int)informacaoImpressao.Largura, (int)informacaoImpressao.Altura, hintMap);

            var image = qrCode.GetImage();

            EscreverImagemNoPdf(escritor, informacaoImpressao, image);
        }

        private void EscreverBoleto(PdfContentByte escritor, InformacaoImpressao informacaoImpressao)
        {
            // Conteudo must hold a BoletoBancario; the output of GerarBoleto is passed to
            // Image.GetInstance.
            var boletoBancario = (BoletoBancario)informacaoImpressao.Conteudo;
            var image = Image.GetInstance(geradorBoleto.GerarBoleto(boletoBancario));

            EscreverImagemNoPdf(escritor, informacaoImpressao, image);
        }

        /// <summary>
        /// Draws coloured text centred in a box spanning X to X + Largura and Y − Altura to Y. The
        /// caller places it under the page content.
        /// </summary>
        private static void EscreverMarcaDagua(PdfContentByte escritor, InformacaoImpressao informacaoImpressao)
        {
            var baseFont = BaseFont.CreateFont(informacaoImpressao.TipoFonte.ObterValorString(), BaseFont.CP1252, BaseFont.NOT_EMBEDDED);

            var color = new BaseColor(informacaoImpressao.ValorRed, informacaoImpressao.ValorGreen, informacaoImpressao.ValorBlue);

            var font = new Font(baseFont, informacaoImpressao.TamanhoFonte) { Color = color };

            var phrase = new Phrase(new Chunk(informacaoImpressao.Conteudo.ToString(), font));

            float fBottomLeftX = informacaoImpressao.PosicaoX;
            float fBottomLeftY = informacaoImpressao.PosicaoY;
            float fUpperRightX = informacaoImpressao.PosicaoX + informacaoImpressao.Largura;
            float fUpperRightY = informacaoImpressao.PosicaoY - informacaoImpressao.Altura;

            ColumnText ct = new ColumnText(escritor);
            // The corners are passed as (X + Largura, Y − Altura) and (X, Y).
            ct.SetSimpleColumn(phrase, fUpperRightX, fUpperRightY, fBottomLeftX, fBottomLeftY, font.Size, 1); //1 = centralizado
            ct.Go();
        }

        private static void EscreverLinhaContinua(PdfContentByte escritor, InformacaoImpressao informacaoImpressao)
        {
            // A zero gap makes the line continuous; otherwise this matches EscreverTracejado.
            escritor.SetLineDash(1, 0, 0);
            escritor.SetLineWidth(0.25f);
            escritor.MoveTo(informacaoImpressao.PosicaoX, informacaoImpressao.PosicaoY);
            escritor.LineTo(informacaoImpressao.PosicaoX + informacaoImpressao.Largura, informacaoImpressao.PosicaoY);
            escritor.Stroke();
        }
    }
}

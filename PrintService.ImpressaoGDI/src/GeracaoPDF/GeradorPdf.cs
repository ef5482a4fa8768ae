/*
 * Renders a DocumentoImpressaoGDI into PDF bytes. For each page it creates a report page and
 * draws, in order, a frame, the page counter, the text cells with their borders, full-width
 * horizontal lines and centered images. It then reads the bytes back from the report. The helpers
 * share instance fields: relatorio and paginaRelatorio hold the current report and page, and
 * alturaFonte holds the font height, all set by Imprimir before any helper runs.
 */
using System;
using System.Linq;
using PrintService.Dominio.Entidades.GDI;

namespace PrintService.ImpressaoGDI.GeracaoPDF
{
	internal class GeradorPdf
	{
	   private IRelatorioPdf relatorio;
	   private IPaginaRelatorio paginaRelatorio;
	   private int alturaFonte;

		public byte[] ObterPdf(DocumentoImpressaoGDI documentoImpressao)
	   {
	      Imprimir(documentoImpressao);
	      return relatorio.ObterBytes();
	   }

	   private void Imprimir(DocumentoImpressaoGDI documentoImpressao)
	   {
	      relatorio = ProvedorRelatorio.NovoRelatorio();
	      alturaFonte = documentoImpressao.FonteTexto.Height;

	      for (int indicePagina = 0; indicePagina < documentoImpressao.Paginas.Count; indicePagina++)
	      {
	         paginaRelatorio = ProvedorRelatorio.NovaPagina(relatorio);

	         PaginaImpressaoGDI pagina = documentoImpressao.Paginas[indicePagina];
	         int posicaoMargemEsquerda = documentoImpressao.Margem.Left;
	         int larguraLinhaOcupadaPeloTexto = documentoImpressao.TamanhoPagina.Width;
	         int posicaoMargemDireita = larguraLinhaOcupadaPeloTexto + posicaoMargemEsquerda;
	         float posicaoMargemInferior = ObterPosicaoUltimaLinhaDaPagina(pagina);

	         ImprimirMargensPagina(posicaoMargemEsquerda, posicaoMargemDireita, posicaoMargemInferior, documentoImpressao.Margem.Top);
	         ImprimirPaginador(documentoImpressao, indicePagina + 1, larguraLinhaOcupadaPeloTexto);
	         ImprimirTextosDaPagina(pagina, posicaoMargemEsquerda, larguraLinhaOcupadaPeloTexto, documentoImpressao.CaracteresPorLinha);
	         ImprimirLinhasHorizontaisDaPagina(pagina, posicaoMargemEsquerda, posicaoMargemDireita);
	         ImprimirImagensDaPagina(pagina);
	      }
	   }

	   private void ImprimirMargensPagina(int posicaoMargemEsquerda, int posicaoMargemDireita, float posicaoMargemInferior, int posicaoMargemTopo)
	   {
	      // The frame is shifted one unit left and two down from the computed corner. Its height
	      // is bottom minus top, so a top of 20 and a bottom of 155 give 135.
	      paginaRelatorio.AdicionarObjeto(posicaoMargemEsquerda - 1, posicaoMargemInferior + 2, new Retangulo(posicaoMargemDireita - posicaoMargemEsquerda, posicaoMargemInferior - posicaoMargemTopo));
	   }

	   private float ObterPosicaoUltimaLinhaDaPagina(PaginaImpressaoGDI paginaImpressao)
	   {
	      // Only the last item of each list is checked, and an empty list counts as 0. The result
	      // is the largest of these three values. Example: an image at 100 with height 50 gives
	      // 100+50+5=155, text at 140 and a line at 120, so the result is 155.
	      float posicaoUltimaImagem = paginaImpressao.Imagens.Any() ? paginaImpressao.Imagens.Last().Item2 + paginaImpressao.Imagens.Last().Item1.Height + 5 : 0;
	      float posicaoUltimoTexto = paginaImpressao.LinhasTexto.Any() ? paginaImpressao.LinhasTexto.Last().Item2 : 0;
	      float posicaoUltimaLinhaHorizontal = paginaImpressao.PosicoesLinhasHorizontais.Any() ? paginaImpressao.PosicoesLinhasHorizontais.Last() : 0;
	      return Math.Max(Math.Max(posicaoUltimoTexto, posicaoUltimaImagem), posicaoUltimaLinhaHorizontal);
	   }

	   private void ImprimirPaginador(DocumentoImpressaoGDI documentoImpressao, int numeroPaginaSendoImpressa, int posicaoX)
	   {
	      // Writes "n/total", such as "2/5", at X equal to the text width and one font height
	      // above the top margin.
	      paginaRelatorio.AdicionarObjeto(posicaoX, documentoImpressao.Margem.Top - documentoImpressao.FonteTexto.Height, new Texto(string.Format("{0}/{1}", numeroPaginaSendoImpressa, documentoImpressao.Paginas.Count)));
	   }

	   private void ImprimirTextosDaPagina(PaginaImpressaoGDI paginaImpressao, int posicaoMargemEsquerda, int larguraLinhaOcupadaPeloTexto, int caracteresPorLinha)
	   {
	      foreach (var linha in paginaImpressao.LinhasTexto)
	      {
            float posicaoX = posicaoMargemEsquerda;
	         foreach (var celula in linha.Item1)
	         {
               // Share of the line taken by the cell: 10 of 40 characters gives 0.25.
               // decimal.Divide throws DivideByZeroException when caracteresPorLinha is 0.
               float larguraOcupadaPeloTexto = (float)(decimal.Divide(celula.TamanhoTexto, caracteresPorLinha));
               // With a text width of 283 and a share of 0.25, the cell is (283-183)*0.25 = 25
               // wide.
               float ajusteTamanhoCelula = (larguraLinhaOcupadaPeloTexto - 183) * larguraOcupadaPeloTexto;

					paginaRelatorio.AdicionarObjeto(posicaoX, linha.Item2, new Texto(celula.Texto));
               
					float posicaoY = linha.Item2;

					if (celula.Borda.HasFlag(BordaFlags.Esquerda))
					{
						// Borders use the same one-left, two-down offset as the frame; the bottom
						// border is also raised by one font height.
						paginaRelatorio.AdicionarObjeto(posicaoX - 1, posicaoY + 2, new Linha(TipoLinhaEnum.Vertical, alturaFonte));
					}
					if (celula.Borda.HasFlag(BordaFlags.Direita))
					{
						paginaRelatorio.AdicionarObjeto(posicaoX + ajusteTamanhoCelula - 1, posicaoY + 2, new Linha(TipoLinhaEnum.Vertical, alturaFonte));
					}
					if (celula.Borda.HasFlag(BordaFlags.Inferior))
					{
						paginaRelatorio.AdicionarObjeto(posicaoX - 1, (posicaoY - alturaFonte) + 2, new Linha(TipoLinhaEnum.Horizontal, ajusteTamanhoCelula));
					}
					if (celula.Borda.HasFlag(BordaFlags.Topo))
					{
						paginaRelatorio.AdicionarObjeto(posicaoX - 1, posicaoY + 2, new Linha(TipoLinhaEnum.Horizontal, ajusteTamanhoCelula));
					}

					// Cells are laid left to right, each starting where the previous cell's width
					// ends.
					posicaoX += ajusteTamanhoCelula;
	         }
	      }
	   }

	   private void ImprimirLinhasHorizontaisDaPagina(PaginaImpressaoGDI paginaImpressao, int posicaoMargemEsquerda, int posicaoMargemDireita)
	   {
	      foreach (float posicaoY in paginaImpressao.PosicoesLinhasHorizontais)
	      {
	        // Each line spans the full margin width and is drawn one font height above its stored
	        // Y.
	        paginaRelatorio.AdicionarObjeto(posicaoMargemEsquerda, posicaoY - alturaFonte, new Linha(TipoLinhaEnum.Horizontal, posicaoMargemDireita - posicaoMargemEsquerda));
	      }
	   }

	   private void ImprimirImagensDaPagina(PaginaImpressaoGDI paginaImpressao)
	   {
	      foreach (var imagem in paginaImpressao.Imagens)
	      {
	         var bitmap = imagem.Item1;
	         var posicaoY = imagem.Item2;

	         const int larguraPagina = 610;
	         // Integer division centers the bitmap in a fixed width of 610; a 210-wide bitmap
	         // starts at 200.
	         var posicaoX = (larguraPagina - bitmap.Width) / 2;

	         // Y moves down by the bitmap height and up by one font height.
	         paginaRelatorio.AdicionarObjeto(posicaoX, posicaoY + bitmap.Height - alturaFonte, new Imagem(bitmap));
	      }
	   }
	}
}

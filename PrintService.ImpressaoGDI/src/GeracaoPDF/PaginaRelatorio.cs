/*
 * Wraps one Root.Reports Page of a report. It converts the Texto, Linha, Retangulo and Imagem
 * wrappers into library objects and places them at the given coordinates.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using Root.Reports;

namespace PrintService.ImpressaoGDI.GeracaoPDF
{
	internal class PaginaRelatorio : IPaginaRelatorio
	{
		private readonly Page page;
		private readonly IRelatorioPdf relatorio;

		public PaginaRelatorio(IRelatorioPdf relatorioPdf)
		{
			relatorio = relatorioPdf;
			page = new Page(relatorioPdf.ObterRelatorio());
		}

		public void AdicionarObjeto(double posicaoX, double possicaoY, RepObj objetoRelatorio)
		{
			if (objetoRelatorio == null)
			{
				throw new Exception("Não foi definido um objeto para impressão.");
			}

			// A new pen of width 1 is built on each call and used for lines and rectangles.
			var definicaoCaneta = new PenProp(relatorio.ObterRelatorio(), 1);

			if (objetoRelatorio is Texto)
			{
			   var texto = (Texto) objetoRelatorio;
            // Text always uses the report's shared font properties, which are created with a
            // default font on first use.
            var repString = new RepString(relatorio.ObterPropriedadesFonte(), texto.ObterTexto());
				page.Add(posicaoX, possicaoY, repString);
			}

         else if (objetoRelatorio is Linha)
         {
            var linha = (Linha)objetoRelatorio;
            RepLine repLine;
				// A horizontal line gets Tamanho as its X extent and 0 as its Y extent; a vertical
				// line gets the reverse.
				if (linha.TipoLinha == TipoLinhaEnum.Horizontal)
				{
					repLine = new RepLine(definicaoCaneta, linha.Tamanho, 0);
				}
				else
				{
					repLine = new RepLine(definicaoCaneta, 0, linha.Tamanho);
				}

				page.Add(posicaoX, possicaoY, repLine);
         }

			else if (objetoRelatorio is Retangulo)
			{
			   var retangulo = (Retangulo)objetoRelatorio;
            var repRect = new RepRect(definicaoCaneta, retangulo.Largura, retangulo.Altura);
				page.Add(posicaoX, possicaoY, repRect);
			}

         else
         {
            // Any object that is not Texto, Linha or Retangulo is cast to Imagem, and for other
            // RepObj types this cast throws InvalidCastException.
            var imagem = (Imagem)objetoRelatorio;

            var stream = new MemoryStream();
            var bitmap = imagem.Bitmap;
            // The bitmap is encoded as JPEG in memory and placed using its pixel width and height
            // as its size.
            bitmap.Save(stream, ImageFormat.Jpeg);

				var repImage = new RepImage(stream, bitmap.Width, bitmap.Height);
				page.Add(posicaoX, possicaoY, repImage);
         }
		}
	}
}

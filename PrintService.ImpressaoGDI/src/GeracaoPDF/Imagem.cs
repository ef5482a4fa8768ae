/*
 * Carries a Bitmap as a RepObj for PaginaRelatorio to draw as a JPEG.
 */
using System.Drawing;
using Root.Reports;

namespace PrintService.ImpressaoGDI.GeracaoPDF
{
	public class Imagem : RepObj
	{
	   public Bitmap Bitmap { get; private set; }

	   public Imagem(Bitmap bitmap)
	   {
	      Bitmap = bitmap;
	   }
	}
}

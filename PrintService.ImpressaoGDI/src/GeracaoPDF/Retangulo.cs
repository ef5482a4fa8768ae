/*
 * Holds the width and height of a rectangle that PaginaRelatorio draws as a RepRect with a pen of
 * width 1.
 */
using Root.Reports;

namespace PrintService.ImpressaoGDI.GeracaoPDF
{
   public class Retangulo : RepObj
   {
      public double Altura { get; private set; }
      public double Largura { get; private set; }
	   
      public Retangulo(double largura, double altura)
      {
         Largura = largura;
         Altura = altura;
      }
   }
}

/*
 * Holds a string that PaginaRelatorio prints as a RepString using the report's font.
 */
using Root.Reports;

namespace PrintService.ImpressaoGDI.GeracaoPDF
{
	public class Texto : RepObj
	{
	   private readonly string texto;

	   public Texto(string texto)
	   {
	      this.texto = texto;
	   }

	   public string ObterTexto()
	   {
	      return texto;
	   }
	}
}

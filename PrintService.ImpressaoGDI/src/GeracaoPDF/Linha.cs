/*
 * Holds a line's direction and length; PaginaRelatorio draws it as a horizontal or vertical
 * RepLine.
 */
using Root.Reports;

namespace PrintService.ImpressaoGDI.GeracaoPDF
{
	public class Linha : RepObj
	{
	   public TipoLinhaEnum TipoLinha { get; private set; }
	   public double Tamanho { get; private set; }

	   public Linha(TipoLinhaEnum tipoLinha, double tamanho)
	   {
	      TipoLinha = tipoLinha;
	      Tamanho = tamanho;
	   }
	}

}

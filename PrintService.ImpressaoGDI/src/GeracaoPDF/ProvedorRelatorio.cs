/*
 * Static factory that creates the PDF report and each new page bound to a given report.
 */
namespace PrintService.ImpressaoGDI.GeracaoPDF
{
   public abstract class ProvedorRelatorio
	{
		public static IRelatorioPdf NovoRelatorio()
		{
			return new RelatorioPdf();
		}

		public static IPaginaRelatorio NovaPagina(IRelatorioPdf relatorioPdf)
		{
			return new PaginaRelatorio(relatorioPdf);
		}
	}

}

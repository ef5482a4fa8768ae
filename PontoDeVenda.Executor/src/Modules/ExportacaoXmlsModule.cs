/*
 * Serves zipped XML exports under "exportacao-xmls", selected either by ids or by period. Both
 * routes bind the query into a request model and pass a lambda to ExportarXmls. That method runs
 * the export and returns the zip as a download, or an HTML page when nothing was produced or the
 * export threw.
 */
using PontoDeVenda.Executor.Models.ExportacaoXmls;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.ExportacaoXmls;
using Nancy;
using System;
using System.IO;
using System.Reflection;
using Varejo.Nancy.Responses;
using log4net;

namespace PontoDeVenda.Executor.Modules
{
	public class ExportacaoXmlsModule : VarejoBaseModule
	{
		private readonly ILog logger;

		public ExportacaoXmlsModule(IExportadorXmls exportadorXmls)
			: base("exportacao-xmls")
		{
			logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

			Get["/por-id", typeof(ExportacaoXmlsPorIdsRequest)] = _ => ExportarXmls(x => x.PorIds((ExportacaoXmlsPorIdsRequest)_.Model).ConteudoArquivoCompactado, exportadorXmls);
			Get["/por-periodo", typeof(ExportacaoXmlsPorPeriodoRequest)] = _ =>
			{
				ExportacaoXmlsPorPeriodoRequest model = _.Model;
				return ExportarXmls(x => x.PorPeriodo(model).ConteudoArquivoCompactado, exportadorXmls);
			};
		}

		/// <summary>
		/// Any exception becomes a logged error page instead of a failed request, and a null byte
		/// array falls through to the "nothing found" page.
		/// </summary>
		private Response ExportarXmls(Func<IExportadorXmls, Byte[]> funcao, IExportadorXmls exportadorXmls)
		{
			try
			{
				var bytes = funcao(exportadorXmls);
				if ( bytes != null )
				{
					return Response.AsStream(bytes, "application/zip")
					               .WithHeader("Set-Cookie", "fileDownload=true; path=/")
					               .WithHeader("Content-Disposition", "attachment; filename=" + exportadorXmls.ObterNomeArquivo());
				}
			}
			catch ( Exception exception )
			{
				logger.Error("Erro ao exportar xmls.", exception);
				return Response.AsFile("Content/ErroExportacaoXml.html");
			}

			return Response.AsFile("Content/NenhumXmlEncontrado.html");
		}
	}
}

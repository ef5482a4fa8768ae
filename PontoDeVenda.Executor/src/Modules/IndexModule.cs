/*
 * Serves the static index page at the site root.
 */
using Nancy;

namespace PontoDeVenda.Executor.Modules
{
	public class IndexModule : NancyModule
	{
		public IndexModule()
		{
			Get["/"] = _ => Response.AsFile("Static/index.html");
		}
	}
}

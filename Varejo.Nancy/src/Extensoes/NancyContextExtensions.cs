/*
 * Returns the first value of a named request header, or null when it has none.
 */
using Nancy;
using System.Linq;

namespace Varejo.Nancy.Extensoes {
	public static class NancyContextExtensions {
		public static string HeaderDoRequest(this NancyContext contexto, string header) {
			return contexto.Request.Headers[header].FirstOrDefault();
		}
	}
}

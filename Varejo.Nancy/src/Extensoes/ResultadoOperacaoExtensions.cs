/*
 * Serializes a ResultadoOperacao as a Nancy JsonResponse using Nancy's default JSON serializer.
 */
using Nancy.Responses;
using Varejo.Nancy.Responses;

namespace Varejo.Nancy.Extensoes {
	public static class ResultadoOperacaoExtensions {
		public static JsonResponse ComoJson<T>(this ResultadoOperacao<T> response) where T : class {
			return new JsonResponse(response, new DefaultJsonSerializer());
		}
	}
}

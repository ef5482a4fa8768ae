/*
 * Lets a Nancy response formatter serve a byte array as a stream response with the given content
 * type.
 */
using Nancy;
using Nancy.Responses;
using System.IO;

namespace Varejo.Nancy.Responses {
	public static class ResponseExtension{
		public static Response AsStream(this IResponseFormatter formatter, byte[] conteudo, string contentType) {
			return new StreamResponse(() => new MemoryStream(conteudo), contentType);
		}
	}
}

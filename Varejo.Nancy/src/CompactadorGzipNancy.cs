/*
 * Gzip-compresses a Nancy response in place when both client and response qualify. Compactar first
 * checks that the request's Accept-Encoding mentions gzip. It then requires status 200, a content
 * type containing one of MimesValidos and a Content-Length of at least 4096 bytes. Only when all
 * of these hold does CompactarResposta rewrite the headers and the body.
 */
using Nancy;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Varejo.Nancy {
	public class CompactadorGzipNancy {
		public List<string> MimesValidos = new List<string> {
			"text/css",
			"text/html",
			"text/plain",
			"application/xml",
			"application/json",
			"application/xaml+xml",
			"application/x-javascript"
		};

		private const int TamanhoMinimoEmBytes = 4096;

		public void Compactar(NancyContext context) {
			if (RequisicaoEhGzip(context.Request) && RespostaEstahOk(context.Response)) {
				CompactarResposta(context.Response);
			}
		}

		private bool RequisicaoEhGzip(Request request) {
			// Contains is a substring test, so any Accept-Encoding value holding "gzip" qualifies.
			return request.Headers.AcceptEncoding.Any(x => x.Contains("gzip"));
		}

		private bool RespostaEstahOk(Response response) {
			return response.StatusCode == HttpStatusCode.OK &&
			       RespostaComMimeTypeCompativel(response) &&
			       ConteudoDaRespostaTemTamanhoMinimo(response);
		}

		private bool ConteudoDaRespostaTemTamanhoMinimo(Response response) {
			string contentLength;
			// A response without a Content-Length header is never compressed, whatever its real
			// size.
			if (!response.Headers.TryGetValue("Content-Length", out contentLength)) {
				return false;
			}
			var tamanho = long.Parse(contentLength);
			return tamanho >= TamanhoMinimoEmBytes;
		}

		private bool RespostaComMimeTypeCompativel(Response response) {
			// Substring match, so "text/html; charset=utf-8" matches "text/html".
			return MimesValidos.Any(x => response.ContentType.Contains(x));
		}

		private void CompactarResposta(Response response) {
			response.Headers["Content-Encoding"] = "gzip";
			// The old length describes the uncompressed body, so it is dropped.
			response.Headers.Remove("Content-Length");

			var dados = new MemoryStream();
			// The original body delegate runs once here into memory, and the position is rewound
			// so the replacement delegate copies the buffer from its start.
			response.Contents(dados);
			dados.Position = 0;
			response.Contents = responseStream => {
				// Disposing the GZipStream writes the gzip trailer; without leaveOpen it also
				// disposes responseStream.
				using (var gZipStream = new GZipStream(responseStream, CompressionMode.Compress)) {
					dados.CopyTo(gZipStream);
				}
			};
		}
	}
}

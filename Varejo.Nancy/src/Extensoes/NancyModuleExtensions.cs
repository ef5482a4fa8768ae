/*
 * Helpers for Nancy modules. Responder runs handler code and wraps its outcome in a successful
 * ResultadoOperacao. ArrayDeErrosDeValidacao flattens model validation errors into a single array
 * of messages.
 */
using Nancy;
using Nancy.Responses;
using Nancy.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using Varejo.Nancy.Autenticacoes;
using Varejo.Nancy.Responses;
using Varejo.Core.Excecoes;

namespace Varejo.Nancy.Extensoes {
	public static class NancyModuleExtensions {
		public static object Responder(this NancyModule modulo, Action acao) {
			// Exceptions from acao propagate, and the success result is built only after it
			// returns.
			acao();
			return ResultadoOperacao.ComSucesso();
		}

		public static object Responder(this NancyModule modulo, Func<object> funcao) {
			return ResultadoOperacao.ComSucesso(funcao());
		}

		public static string[] ArrayDeErrosDeValidacao(this NancyModule modulo) {
			var resultadoValidacao = modulo.ModelValidationResult;
			return modulo.ArrayDeErrosDeValidacao(resultadoValidacao);
		}

		public static string[] ArrayDeErrosDeValidacao(this NancyModule modulo, ModelValidationResult resultadoValidacao) {
			var mensagems = new List<string>();
			// Each entry maps a member to its error list, and messages are appended in enumeration
			// order. For example, two errors on one field and one on another give three strings.
			foreach (IList<ModelValidationError> erros in resultadoValidacao.Errors.Select(error => error.Value)) {
				mensagems.AddRange(erros.Select(value => value.ErrorMessage));
			}
			return mensagems.ToArray();
		}
	}
}

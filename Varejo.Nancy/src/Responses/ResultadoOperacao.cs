/*
 * Defines the response envelope: success flag, payload, errors and block-warning fields. One
 * constructor builds a plain success or failure. The other derives success and warning state from
 * a block date. The static ResultadoOperacao class picks the constructor through its factories.
 */
using Nancy.Responses;
using System;
using System.Linq;
using Varejo.Core.Excecoes;

namespace Varejo.Nancy.Responses {
	public class ResultadoOperacao<T> {
		public bool Sucesso { get; private set; }
		public bool ExibirBloqueioAviso { get; private set; }
		public string DataBloqueio { get; private set; }
		public int DiasRestantes { get; private set; }
		public T Dados { get; private set; }
		public ErroOperacao[] Erros { get; private set; }

		/// <summary>
		/// Plain result: the warning is off, DiasRestantes stays 0, and Erros is null unless given.
		/// </summary>
		public ResultadoOperacao(bool sucesso, T dados, ErroOperacao[] erros = null) {
			Sucesso = sucesso;
			Dados = dados;
			Erros = erros;
			ExibirBloqueioAviso = false;
			DataBloqueio = null;
		}

		public ResultadoOperacao(DateTime dataBloqueio, bool onboardingCompleto, bool exibirAviso, bool bloquear, T dados) {
			// Succeeds while today is on or before the block date.
			Sucesso = DateTime.Today <= dataBloqueio;
			// With a date of yesterday and bloquear true, Sucesso is false and the warning shows.
			// Before the date, the warning needs completed onboarding and exibirAviso.
			ExibirBloqueioAviso = (!Sucesso && bloquear) || (onboardingCompleto && exibirAviso && Sucesso);
			DataBloqueio = dataBloqueio.ToString("dd/MM/yyyy");
			// Goes negative once the date has passed; a date two days ago gives -2.
			DiasRestantes = (dataBloqueio - DateTime.Today).Days;

			// Without blocking the result always succeeds. ExibirBloqueioAviso keeps the value
			// computed from the date.
			if (!bloquear) {
				Sucesso = true;
			}

			// When blocked, Dados keeps its default, so no payload is returned.
			if (Sucesso) {
				Dados = dados;
			}
		}
	}

	public static class ResultadoOperacao {
		public static ResultadoOperacao<T> ComSucesso<T>(T dados) {
			return new ResultadoOperacao<T>(true, dados);
		}

		public static ResultadoOperacao<object> ComSucesso() {
			return new ResultadoOperacao<object>(true, null);
		}

		public static ResultadoOperacao<object> ComFalha(params string[] mensagensErro) {
			// Each message gets the generic error code from ErrosVarejo.ErroGenerico().
			var erros = mensagensErro.Select(msg => new ErroOperacao(ErrosVarejo.ErroGenerico().Codigo, msg)).ToArray();
			return new ResultadoOperacao<object>(false, null, erros);
		}

		public static ResultadoOperacao<object> ComFalha(params ErroOperacao[] erros) {
			return new ResultadoOperacao<object>(false, null, erros);
		}

		/// <summary>
		/// Never blocks, and the warning shows only before the date when onboarding is complete.
		/// </summary>
		public static ResultadoOperacao<object> ComAviso<T>(T dados, DateTime dataBloqueio, bool onboardingCompleto) {
			return new ResultadoOperacao<object>(dataBloqueio, onboardingCompleto, true, false, dados);
		}

		/// <summary>
		/// The warning shows only after the date, exactly when the data is withheld.
		/// </summary>
		public static ResultadoOperacao<object> ComBloqueio<T>(T dados, DateTime dataBloqueio, bool onboardingCompleto) {
			return new ResultadoOperacao<object>(dataBloqueio, onboardingCompleto, false, true, dados);
		}

		/// <summary>
		/// The warning shows after the date, or before it once onboarding is complete.
		/// </summary>
		public static ResultadoOperacao<object> ComAvisoBloqueio<T>(T dados, DateTime dataBloqueio, bool onboardingCompleto) {
			return new ResultadoOperacao<object>(dataBloqueio, onboardingCompleto, true, true, dados);
		}
	}
}

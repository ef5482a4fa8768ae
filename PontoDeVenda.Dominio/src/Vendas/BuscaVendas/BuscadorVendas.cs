/*
 * Serves the paged list of finished sales, its total count and the count of issued notes.
 * BuscarVendasFinalizadas and ObterTotalVendas both build their conditions through Filtros, so a
 * page and the total shown beside it always see the same sales. Every set of conditions starts
 * with the finished-status test, and each filter the user fills in adds one more condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Belririx.NHibernate.Repositorios;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Vendas.BuscaVendas
{
	/// <summary>
	/// Finished sales are the ones that left the open state (waiting for their note or closed).
	/// Pages are numbered from 1, newest first.
	/// </summary>
	internal class BuscadorVendas : Repositorio, IBuscadorVendas
	{
		/// <summary>
		/// Note states whose situation warns that the note is not authorized.
		/// </summary>
		private static readonly StatusNotaConsumidor[] StatusPendentesCorrecao =
		{
			StatusNotaConsumidor.ErroEmissao,
			StatusNotaConsumidor.PendenteAcaoUsuario,
			StatusNotaConsumidor.NumeracaoNaoUtilizada,
			StatusNotaConsumidor.AutorizadaQueDeveriaSerCancelada
		};

		/// <summary>
		/// Only authorized and contingency notes count as issued here. The set of the same name in
		/// RepositorioVendas is wider and also takes in cancelled notes.
		/// </summary>
		private static readonly StatusNotaConsumidor[] StatusNotaEmitida =
		{
			StatusNotaConsumidor.Autorizada,
			StatusNotaConsumidor.EmitidaEmContingencia
		};

		public IList<Venda> BuscarVendasFinalizadas(int pagina, int quantidadeItensPagina, IFiltroVenda filtro)
		{
			// The id breaks ties between sales finalized at the same moment, so the order is fixed
			// and a sale never shows on two pages.
			var ordenacao = new Dictionary<Expression<Func<Venda, object>>, bool>
			{
				{ v => v.DataFinalizacao, false },
				{ v => v.Id, false }
			};
			return BuscarTodosPaginados(pagina, quantidadeItensPagina, Filtros(filtro), ordenacao);
		}

		public long ObterTotalVendas(IFiltroVenda filtro)
		{
			return Contar(Filtros(filtro));
		}

		public long ObterTotalVendasEmitidas()
		{
			return Contar<Venda>(v => StatusNotaEmitida.Contains(v.StatusNFCe));
		}

		private static IList<Expression<Func<Venda, bool>>> Filtros(IFiltroVenda filtro)
		{
			var filtros = new List<Expression<Func<Venda, bool>>>
			{
				v => v.Status == StatusVenda.AguardandoIntegracaoNFCe || v.Status == StatusVenda.Encerrada
			};

			if (filtro.PeriodoInicio.HasValue)
			{
				var inicio = filtro.PeriodoInicio.Value.Date;
				filtros.Add(v => v.DataFinalizacao >= inicio);
			}

			// The end day is included whole.
			if (filtro.PeriodoFim.HasValue)
			{
				// An end of day D at 15:00 becomes midnight at the start of D+1, and the strict <
				// keeps every time on D.
				var fim = filtro.PeriodoFim.Value.Date.AddDays(1);
				filtros.Add(v => v.DataFinalizacao < fim);
			}

			if (!string.IsNullOrWhiteSpace(filtro.DocumentoConsumidor))
			{
				var documento = filtro.DocumentoConsumidor.Trim();
				// Only digits are kept, so a CPF typed as "123.456.789-09" becomes 12345678909 and
				// can match the numeric CPF/CNPJ or document columns. The foreign id is still
				// compared with the trimmed text as typed.
				var digitos = new string(documento.Where(char.IsDigit).ToArray());
				long numero;
				// Text with no digits, or a run of digits too long for a long, can only be
				// searched as a foreign id.
				if (digitos.Length > 0 && long.TryParse(digitos, out numero))
					filtros.Add(v => v.Consumidor.CpfCnpj == numero || v.DocumentoDestacadoNota == numero || v.Consumidor.IdEstrangeiro == documento);
				else
					filtros.Add(v => v.Consumidor.IdEstrangeiro == documento);
			}

			if (filtro.SomenteVendasPendentesCorrecao)
				filtros.Add(v => StatusPendentesCorrecao.Contains(v.StatusNFCe));

			return filtros;
		}
	}
}

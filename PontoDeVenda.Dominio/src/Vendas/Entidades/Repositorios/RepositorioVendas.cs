/*
 * Persists sales, items, payments and unusable-number records, and answers the queries used by
 * scheduling and statistics. Many results are computed in memory: a sale is loaded and its domain
 * methods give the total, or a list is loaded and then summed or grouped. Its StatusNotaEmitida is
 * wider than the one in BuscadorVendas. It also covers cancelled notes and notes authorized but
 * due to be cancelled, since these too issued a note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Belririx.NHibernate.Repositorios;
using PontoDeVenda.Dominio.Estatisticas;
using PontoDeVenda.Dominio.Inutilizacoes.Entidades;
using PontoDeVenda.Dominio.Vendas.Pagamentos;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.Vendas.Entidades.Repositorios
{
	internal class RepositorioVendas : Repositorio, IRepositorioVendas
	{
		/// <summary>
		/// Note states in which a note was issued (and so holds its number).
		/// </summary>
		private static readonly StatusNotaConsumidor[] StatusNotaEmitida =
		{
			StatusNotaConsumidor.Autorizada,
			StatusNotaConsumidor.EmitidaEmContingencia,
			StatusNotaConsumidor.Cancelada,
			StatusNotaConsumidor.AutorizadaQueDeveriaSerCancelada
		};

		public decimal CalcularValorTotalDaVenda(long idVenda)
		{
			// The sale's items are loaded and summed in memory, and a sale with no items gives 0.
			return Obter(idVenda).Itens.Sum(i => i.CalcularValorTotal());
		}

		public IList<Venda> BuscarVendasPendentesIntegracaoNFCe()
		{
			return BuscarTodos<Venda>(v => v.Status == StatusVenda.AguardandoIntegracaoNFCe);
		}

		public void Salvar(Venda venda)
		{
			SalvarOuAtualizar(venda);
		}

		public Venda Obter(long idVenda)
		{
			return Obter<Venda>(idVenda);
		}

		public bool ExistemVendasEmitidasEmProducao()
		{
			// Only the production environment counts, so sales issued in any other environment
			// never make this true.
			return Contar<Venda>(v => v.AmbienteEmissao == AmbienteEmissao.Producao && StatusNotaEmitida.Contains(v.StatusNFCe)) > 0;
		}

		public IList<Venda> BuscarVendasComAutorizacaoPorId(params long[] ids)
		{
			// An empty ids array matches nothing. Only sales whose note holds an authorization
			// file are returned.
			return BuscarTodos<Venda>(v => ids.Contains(v.Id) && v.Nota.IdArquivoAutorizacao != null);
		}

		public IList<Venda> BuscarVendasComAutorizacaoPorPeriodo(DateTime dataInicial, DateTime dataFinal)
		{
			// Both ends are inclusive and compared as full timestamps. A dataFinal at midnight
			// therefore leaves out the rest of that day, unlike the whole-day end used in
			// BuscadorVendas.
			return BuscarTodos<Venda>(v => v.Nota.IdArquivoAutorizacao != null
			                               && v.DataFinalizacao >= dataInicial && v.DataFinalizacao <= dataFinal);
		}

		public IList<Inutilizacao> BuscarInutilizacoesDasVendasPorId(params long[] ids)
		{
			return BuscarTodos<Inutilizacao>(i => ids.Contains(i.Venda.Id));
		}

		public IList<Inutilizacao> BuscarInutilizacoes(params Expression<Func<Inutilizacao, bool>>[] filtros)
		{
			return BuscarTodos<Inutilizacao>(filtros.ToList());
		}

		public void SalvarItem(long idVenda, Item item)
		{
			// The item is saved on its own and carries its sale through Item.Venda.
			SalvarOuAtualizar(item);
		}

		public Item ObterItem(long idItem)
		{
			return Obter<Item>(idItem);
		}

		public void RemoverItem(long idItem)
		{
			Remover<Item>(idItem);
		}

		public void SalvarPagamento(long idVenda, Pagamento pagamento)
		{
			SalvarOuAtualizar(pagamento);
		}

		public Pagamento ObterPagamento(long idPagamento)
		{
			return Obter<Pagamento>(idPagamento);
		}

		public void RemoverPagamento(long idItem)
		{
			Remover<Pagamento>(idItem);
		}

		public decimal ObterTotalPagamentos(long idVenda)
		{
			return Obter(idVenda).CalcularValorTotalPagamentos();
		}

		/// <summary>
		/// Change exists only when more was paid than is due.
		/// </summary>
		public ValoresPagamentoVenda ObterValoresPagamentosVenda(long idVenda)
		{
			var troco = Obter(idVenda).CalcularValorTroco();
			// Any value of 0 or below becomes null: 5.00 stays 5.00, while 0 or -3.00 gives no
			// change.
			return new ValoresPagamentoVenda { ValorTroco = troco > 0 ? troco : (decimal?)null };
		}

		public void AbandonarVendasAbertas()
		{
			// Each open sale is abandoned and saved in turn. IniciarVenda calls this inside its
			// transaction before it creates the new sale.
			foreach (var venda in BuscarTodos<Venda>(v => v.Status == StatusVenda.Aberta))
			{
				venda.Abandonar();
				SalvarOuAtualizar(venda);
			}
		}

		public TotaisVendaColetada ObterTotaisDeVendasPorSerie()
		{
			// Every sale with an issued note is loaded, and its payable value is summed in memory.
			var vendas = BuscarTodos<Venda>(v => StatusNotaEmitida.Contains(v.StatusNFCe));
			return new TotaisVendaColetada
			{
				QuantidadeVendas = vendas.Count,
				ValorTotal = vendas.Sum(v => v.CalcularValorAPagar())
			};
		}

		public IList<TotaisFormaPagamento> ObterTotaisPagamentoPorFormaDePagamento()
		{
			// Payments of issued sales are loaded and then grouped in memory by type. Each group
			// gives its count and the sum of its values.
			return BuscarTodos<Pagamento>(p => StatusNotaEmitida.Contains(p.Venda.StatusNFCe))
				.GroupBy(p => p.TipoPagamento)
				.Select(g => new TotaisFormaPagamento { TipoPagamento = g.Key, Quantidade = g.Count(), Valor = g.Sum(p => p.Valor) })
				.ToList();
		}

		public IList<Venda> BuscarVendasComNumeracaoEntre(int numeracaoInicio, int numeracaoFim, int serie)
		{
			// An inclusive range of note numbers within one series.
			return BuscarTodos<Venda>(v => v.Nota.Serie == serie && v.Nota.Numero >= numeracaoInicio && v.Nota.Numero <= numeracaoFim);
		}

		public IList<long> ObterIdsVendasComReemissaoAutomaticaAgendada()
		{
			return BuscarTodos<Venda>(v => v.ReemitirAutomaticamente).Select(v => v.Id).ToList();
		}

		public IList<Venda> ObterVendasComCancelamentoOuInutilizacaoAgendados()
		{
			return BuscarTodos<Venda>(v => v.TentarCancelarOuInutilizarAutomaticamente);
		}

		public string ObterEmailDestacadoNota(long idVenda)
		{
			return Obter(idVenda).EmailDestacadoNota;
		}

		public IList<Venda> ObterVendasEmProcessamentoSemAgendamento()
		{
			// These are sales whose numbering went unused and that no automatic cancel or unusable
			// attempt is scheduled for yet.
			return BuscarTodos<Venda>(v => v.StatusNFCe == StatusNotaConsumidor.NumeracaoNaoUtilizada
			                               && !v.TentarCancelarOuInutilizarAutomaticamente);
		}
	}
}

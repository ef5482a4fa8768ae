/*
 * Persistence and queries for sales and their items, payments and inutilizations. It covers saving
 * and loading, fetching by id, period or number range, totals by series and by payment form, and
 * the sets of sales scheduled for automatic resend, cancellation or inutilization. Item and
 * payment reads and removals go by their own ids; the sale id is needed only when saving them.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using PontoDeVenda.Dominio.Estatisticas;
using PontoDeVenda.Dominio.Inutilizacoes.Entidades;
using PontoDeVenda.Dominio.Vendas.Pagamentos;

namespace PontoDeVenda.Dominio.Vendas.Entidades.Repositorios
{
	public interface IRepositorioVendas
	{
		decimal CalcularValorTotalDaVenda(long idVenda);
		IList<Venda> BuscarVendasPendentesIntegracaoNFCe();
		void Salvar(Venda venda);

		Venda Obter(long idVenda);

		bool ExistemVendasEmitidasEmProducao();

		/// <summary>
		/// params lets callers pass one id, several ids, or an array.
		/// </summary>
		IList<Venda> BuscarVendasComAutorizacaoPorId(params long[] ids);

		IList<Venda> BuscarVendasComAutorizacaoPorPeriodo(DateTime dataInicial, DateTime dataFinal);

		IList<Inutilizacao> BuscarInutilizacoesDasVendasPorId(params long[] ids);

		IList<Inutilizacao> BuscarInutilizacoes(params Expression<Func<Inutilizacao, bool>>[] filtros);

		void SalvarItem(long idVenda, Item item);

		Item ObterItem(long idItem);

		void RemoverItem(long idItem);

		void SalvarPagamento(long idVenda, Pagamento pagamento);

		Pagamento ObterPagamento(long idPagamento);

		void RemoverPagamento(long idItem);

		decimal ObterTotalPagamentos(long idVenda);

        ValoresPagamentoVenda ObterValoresPagamentosVenda(long idVenda);

		void AbandonarVendasAbertas();

		TotaisVendaColetada ObterTotaisDeVendasPorSerie();

		IList<TotaisFormaPagamento> ObterTotaisPagamentoPorFormaDePagamento();

		/// <summary>
		/// Both numbers bound the range, and the search stays within one series.
		/// </summary>
		IList<Venda> BuscarVendasComNumeracaoEntre(int numeracaoInicio, int numeracaoFim, int serie);

		/// <summary>
		/// Returns only ids, not loaded sales.
		/// </summary>
		IList<long> ObterIdsVendasComReemissaoAutomaticaAgendada();

		/// <summary>
		/// Carrega as vendas em que o status é NotaConsumidor e o status da Nota Consumidor é AutorizadaQueDeveriaSerCancelada e ainda
		/// não teve agendamento de correção feito para essa correção.
		/// </summary>
		IList<Venda> ObterVendasComCancelamentoOuInutilizacaoAgendados();

		string ObterEmailDestacadoNota(long idVenda);

		IList<Venda> ObterVendasEmProcessamentoSemAgendamento();
	}
}

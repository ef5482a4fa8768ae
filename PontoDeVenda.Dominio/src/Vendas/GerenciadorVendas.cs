/*
 * Drives a sale from its start to its finalization. It starts a sale, adds, edits and removes
 * items, sets the consumer and gives up a sale. Every change first passes
 * VerificarSeVendaPodeSerAlterada, so a sale that can no longer change throws before anything is
 * touched. Item changes go through IConsolidadorItem, then the sale is updated and both item and
 * sale are saved. Only IniciarVenda and DefinirConsumidor open a unit of work here. Finalizing,
 * cancelling and e-mailing build a command, pass it to a service resolved through its delegate,
 * and read the result back from the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Belririx.Repositorios;
using log4net;
using PontoDeVenda.Dominio.Cancelamentos;
using PontoDeVenda.Dominio.Cancelamentos.Entidades;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.EmissaoNFCe.Email;
using PontoDeVenda.Dominio.Vendas.Consolidadores;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using PontoDeVenda.Dominio.Vendas.Finalizacao;
using Varejo.Core.Ambiente;
using Varejo.Core.Comandos;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Dominio.Vendas
{
	/// <summary>
	/// The sale from its start to its finalization. Finalizing, cancelling and e-mailing are handed
	/// to their own services, which are obtained only when used.
	/// </summary>
	internal class GerenciadorVendas : IGerenciadorVendas
	{
		/// <summary>
		/// One logger for this class, named after its type.
		/// </summary>
		private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private readonly IRepositorioVendas repositorioVendas;
		private readonly IRepositorioConfiguracao repositorioConfiguracao;
		private readonly IConsolidadorItem consolidadorItem;
		private readonly IConsolidadorConsumidor consolidadorConsumidor;
		/// <summary>
		/// These three are delegates, so each service is resolved only when the matching operation
		/// runs.
		/// </summary>
		private readonly Func<IFinalizadorVenda> finalizadorVenda;
		private readonly Func<IGerenciadorCancelamento> gerenciadorCancelamento;
		private readonly Func<IEnviadorEmailVenda> enviadorEmailVenda;
		private readonly IUnitOfWorkFactory unitOfWorkFactory;

		public GerenciadorVendas(
			IRepositorioVendas repositorioVendas,
			IRepositorioConfiguracao repositorioConfiguracao,
			IConsolidadorItem consolidadorItem,
			IConsolidadorConsumidor consolidadorConsumidor,
			Func<IFinalizadorVenda> finalizadorVenda,
			Func<IGerenciadorCancelamento> gerenciadorCancelamento,
			Func<IEnviadorEmailVenda> enviadorEmailVenda,
			IUnitOfWorkFactory unitOfWorkFactory)
		{
			this.repositorioVendas = repositorioVendas;
			this.repositorioConfiguracao = repositorioConfiguracao;
			this.consolidadorItem = consolidadorItem;
			this.consolidadorConsumidor = consolidadorConsumidor;
			this.finalizadorVenda = finalizadorVenda;
			this.gerenciadorCancelamento = gerenciadorCancelamento;
			this.enviadorEmailVenda = enviadorEmailVenda;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		/// <summary>
		/// Sales left open are abandoned, so only the new one is open. It is issued in the
		/// configured environment. Its route opens no transaction, so it runs in its own.
		/// </summary>
		public long IniciarVenda()
		{
			// The unit of work is disposed once the transaction has returned the new sale's id.
			using (var unitOfWork = unitOfWorkFactory.Criar())
				return unitOfWork.ExecutarEmTransacao(() =>
				{
					// Abandoning comes before the new sale is saved, since the new sale is open
					// too and would otherwise be abandoned along with the old ones.
					repositorioVendas.AbandonarVendasAbertas();

					var configuracao = repositorioConfiguracao.ObterConfiguracao();
					// With no configuration saved, the sale starts in the Indefinido environment.
					var venda = new Venda(configuracao != null ? configuracao.TipoAmbiente : AmbienteEmissao.Indefinido);
					repositorioVendas.Salvar(venda);

					logger.InfoFormat("Venda {0} iniciada.", venda.Id);
					return venda.Id;
				});
		}

		public long AdicionarItem(long idVenda, ItemResumido itemResumido)
		{
			var venda = repositorioVendas.Obter(idVenda);
			VerificarSeVendaPodeSerAlterada(venda);

			// The item is built from the registers before it joins the sale. The item is saved
			// before the sale, and its id is returned.
			var item = consolidadorItem.ConsolidarItem(venda, itemResumido);
			venda.AdicionarItem(item);
			repositorioVendas.SalvarItem(idVenda, item);
			repositorioVendas.Salvar(venda);

			return item.Id;
		}

		public decimal ObterValorTotalDaVenda(long idVenda)
		{
			return repositorioVendas.CalcularValorTotalDaVenda(idVenda);
		}

		public void EditarItem(long idItem, decimal novaQuantidade, decimal novoDesconto)
		{
			var item = repositorioVendas.ObterItem(idItem);
			var venda = item.Venda;
			VerificarSeVendaPodeSerAlterada(venda);

			item.Alterar(novaQuantidade, novoDesconto);
			// The ICMS follows the new item value.
			consolidadorItem.ReconsolidarItem(venda, item);
			// The total is updated after reconsolidation, so it reflects the new quantity and
			// discount.
			venda.AtualizarValorTotal();

			repositorioVendas.SalvarItem(venda.Id, item);
			repositorioVendas.Salvar(venda);
		}

		public void ExcluirItem(long idItem)
		{
			var item = repositorioVendas.ObterItem(idItem);
			var venda = item.Venda;
			VerificarSeVendaPodeSerAlterada(venda);

			// The item is taken out of the sale's collection as well as deleted, so the sale saved
			// next no longer holds it.
			venda.RemoverItem(item);
			repositorioVendas.RemoverItem(idItem);
			repositorioVendas.Salvar(venda);
		}

		/// <summary>
		/// Its route opens no transaction, so it runs in its own.
		/// </summary>
		public void DefinirConsumidor(long idVenda, long idConsumidor)
		{
			using (var unitOfWork = unitOfWorkFactory.Criar())
				unitOfWork.ExecutarEmTransacao(() =>
				{
					var venda = repositorioVendas.Obter(idVenda);
					VerificarSeVendaPodeSerAlterada(venda);

					// The consumer's data is copied into the sale, and the sale is saved inside
					// the same transaction.
					consolidadorConsumidor.ConsolidarInformacoesBasicasDoConsumidor(venda, idConsumidor);
					repositorioVendas.Salvar(venda);
				});
		}

		public void FinalizarVenda(ComandoFinalizarVenda comandoFinalizarVenda)
		{
			finalizadorVenda().Finalizar(comandoFinalizarVenda);
		}

		/// <summary>
		/// A sale whose note was already issued cannot be given up.
		/// </summary>
		public void DesistirVenda(long idVenda)
		{
			var venda = repositorioVendas.Obter(idVenda);
			// Any note state other than NaoEmitida blocks giving up, whether authorized, in
			// contingency or in error.
			if (venda.StatusNFCe != StatusNotaConsumidor.NaoEmitida)
				throw new ErroVarejoException(ErrosVarejo.Nota.EmissaoNota.TentativaAbandonarVendaComNotaEmitida());

			venda.Abandonar();
			repositorioVendas.Salvar(venda);
		}

		public bool ExistemVendasPendentesIntegracaoNFCe()
		{
			return repositorioVendas.BuscarVendasPendentesIntegracaoNFCe().Any();
		}

		public ResultadoComando EnviarEmailComInformacoesVenda(long idVenda, IList<string> destinatarios)
		{
			// The sale is loaded before the sender is resolved. The returned value is whatever the
			// sender set on the command.
			var comando = new ComandoEnviarEmailComInformacoesVenda(repositorioVendas.Obter(idVenda), destinatarios);
			enviadorEmailVenda().EnviarEmailParaODestinarioDaVenda(comando);
			return comando.Resultado;
		}

		public ResultadoComando CancelarVenda(long idVenda, string motivo)
		{
			var comando = new ComandoCancelarNota(repositorioVendas.Obter(idVenda), motivo);
			gerenciadorCancelamento().Cancelar(comando);
			return comando.Resultado;
		}

		/// <summary>
		/// The same guard protects adding, editing and removing items and setting the consumer.
		/// </summary>
		private static void VerificarSeVendaPodeSerAlterada(Venda venda)
		{
			if (!venda.PodeSerAlterada())
				throw new ErroVarejoException(ErrosVarejo.ErroGenerico(string.Format("A venda {0} já foi finalizada e não pode ser alterada.", venda.Id)));
		}
	}
}

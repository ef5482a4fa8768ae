using AutoMapper;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;

namespace PontoDeVenda.Dominio.Vendas.Duplicadores
{
	/// <summary>
	/// Copies a sale with its items and payments through the maps the application configures at
	/// start-up (ConfiguradorAutoMapper); the copy is saved as a new sale.
	/// </summary>
	internal class DuplicadorVenda : IDuplicadorVenda
	{
		private readonly IRepositorioVendas repositorioVendas;

		public DuplicadorVenda(IRepositorioVendas repositorioVendas)
		{
			this.repositorioVendas = repositorioVendas;
		}

		public Venda DuplicarVenda(Venda vendaOriginal)
		{
			var venda = Mapper.Map<Venda, Venda>(vendaOriginal);
			venda.Status = StatusVenda.AguardandoIntegracaoNFCe;
			venda.StatusNFCe = StatusNotaConsumidor.NaoEmitida;
			venda.Integrada = false;

			foreach (var itemOriginal in vendaOriginal.Itens)
			{
				var item = Mapper.Map<Item, Item>(itemOriginal);
				item.Venda = venda;
				venda.Itens.Add(item);
			}

			foreach (var pagamentoOriginal in vendaOriginal.Pagamentos)
			{
				var pagamento = Mapper.Map<Pagamento, Pagamento>(pagamentoOriginal);
				pagamento.Venda = venda;
				venda.Pagamentos.Add(pagamento);
			}

			repositorioVendas.Salvar(venda);
			return venda;
		}

		/// <summary>
		/// The copy points at the sale whose number went unused.
		/// </summary>
		public Venda DuplicarVendaParaEmissaoOffline(Venda vendaOriginal)
		{
			var venda = DuplicarVenda(vendaOriginal);
			venda.VendaOrigem = vendaOriginal;
			repositorioVendas.Salvar(venda);
			return venda;
		}
	}
}

using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Vendas.Duplicadores
{
	public interface IDuplicadorVenda
	{
		/// <summary>
		/// Duplica a venda e altera o status para Aguardando integração
		/// </summary>
		Venda DuplicarVenda(Venda vendaOriginal);

		/// <summary>
		/// Duplica a venda com os dados necessários para permitir emitir nota em advenda em contingência
		/// </summary>
		Venda DuplicarVendaParaEmissaoOffline(Venda vendaOriginal);
	}
}

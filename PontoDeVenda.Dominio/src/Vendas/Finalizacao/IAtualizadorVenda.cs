using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Vendas.Finalizacao
{
	/// <summary>
	/// Marked obsolete; the attribute says not to use it.
	/// </summary>
	[System.Obsolete("Não utilizar essa classe. Verificar o TODO em ServicoParaCorrigirNotasCanceladasAutomaticamenteSemProtocoloDeAutorizacao")]
	public interface IAtualizadorVenda
	{
		void AtualizarAutorizacao(Venda venda, IResultadoVenda dadosAutorizacao);
	}
}

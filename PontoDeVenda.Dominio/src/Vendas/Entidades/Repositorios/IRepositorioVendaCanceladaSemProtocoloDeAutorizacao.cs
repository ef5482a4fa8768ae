using System.Collections.Generic;

namespace PontoDeVenda.Dominio.Vendas.Entidades.Repositorios
{
	/// <summary>
	/// Marked obsolete; the attribute says not to use it.
	/// </summary>
	[System.Obsolete("Não utilizar essa classe. Verificar o TODO em ServicoParaCorrigirNotasCanceladasAutomaticamenteSemProtocoloDeAutorizacao")]
	public interface IRepositorioVendaCanceladaSemProtocoloDeAutorizacao
	{
		IList<Venda> Buscar();
	}
}

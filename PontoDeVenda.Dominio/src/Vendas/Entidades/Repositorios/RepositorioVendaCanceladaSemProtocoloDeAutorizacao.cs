using System.Collections.Generic;
using Belririx.NHibernate.Repositorios;

namespace PontoDeVenda.Dominio.Vendas.Entidades.Repositorios
{
	/// <summary>
	/// Sales whose note was cancelled although the sale never got its authorization protocol.
	/// </summary>
	[System.Obsolete("Não utilizar essa classe. Verificar o TODO em ServicoParaCorrigirNotasCanceladasAutomaticamenteSemProtocoloDeAutorizacao")]
	internal class RepositorioVendaCanceladaSemProtocoloDeAutorizacao : Repositorio, IRepositorioVendaCanceladaSemProtocoloDeAutorizacao
	{
		public IList<Venda> Buscar()
		{
			return BuscarTodos<Venda>(v => v.StatusNFCe == StatusNotaConsumidor.Cancelada
			                               && v.Nota.Chave != null
			                               && v.Nota.ProtocoloAutorizacao.NumeroProtocolo == null);
		}
	}
}

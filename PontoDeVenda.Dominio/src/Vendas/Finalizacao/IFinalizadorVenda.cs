/*
 * Finalizes a sale as described by a finalize command.
 */
namespace PontoDeVenda.Dominio.Vendas.Finalizacao
{
	public interface IFinalizadorVenda
	{
		void Finalizar(ComandoFinalizarVenda comando);
	}
}

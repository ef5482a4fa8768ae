/*
 * Asks for a sale's receipt to be printed, with an optional ImprimirViaEstabelecimento flag.
 */
namespace PontoDeVenda.Executor.Models.ListaVendas
{
	public class ImpressaoCupomFiscalModel
	{
		public bool? ImprimirViaEstabelecimento { get; set; }
		public long IdVenda { get; set; }
	}
}

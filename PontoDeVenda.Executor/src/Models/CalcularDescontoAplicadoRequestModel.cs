/*
 * Holds a percentage discount and the total it applies to.
 */
namespace PontoDeVenda.Executor.Models
{
	public class CalcularDescontoAplicadoRequestModel
	{
		public decimal DescontoPercentual { get; set; }
		public decimal ValorTotal { get; set; }
	}
}

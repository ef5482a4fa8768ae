/*
 * Carries the value and the percentage that the percentualEmReais route binds from the request.
 */
namespace PontoDeVenda.Executor.Models.Calculadora
{
	public class PercentualEmReaisRequestModel
	{
		public decimal Valor { get; set; }
		public decimal Percentual { get; set; }
	}
}

/*
 * Returns the discount amount computed from a value and a percentage.
 */
namespace PontoDeVenda.Executor.Models.Calculadora
{
	public class PercentualEmReaisResponseModel
	{
		public decimal Valor { get; set; }
	}
}

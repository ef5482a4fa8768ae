/*
 * Input for computing what remains to be paid. Both values are nullable so that the Required
 * checks can reject a request where either one is missing, instead of silently getting 0.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.FormasPagamento
{
	public class CalculoValorRestanteRequestModel
	{
		[Required(ErrorMessage = "É obrigatório informar o valor total.")]
		public decimal? ValorTotal { get; set; }

		[Required(ErrorMessage = "É obrigatório informar o valor para subtrair.")]
		public decimal? ValorSubtrair { get; set; }
	}
}

/*
 * Requests a discount on a sale, either in reais or as a percentage. The sale id is inherited from
 * VendaIdRequestModel.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using PontoDeVenda.Executor.Models.Vendas;

namespace PontoDeVenda.Executor.Models.PagamentosVenda
{
	public class DescontoPagamentoVendaRequestModel : VendaIdRequestModel, IValidatableObject
	{
		public decimal? ValorEmReais { get; set; }
		public decimal? ValorPercentual { get; set; }

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			// Zero counts as absent, so ValorEmReais 0 with a null ValorPercentual still fails.
			// Both values may be sent at once, and only their presence is checked here.
			var descontoEmReaisForVazioOuNuloGerarMensagem = ValorEmReais == null || ValorEmReais == 0;
			var descontoPercentualForVazioOuNuloGerarMensagem = ValorPercentual == null || ValorPercentual == 0;

			if (descontoEmReaisForVazioOuNuloGerarMensagem && descontoPercentualForVazioOuNuloGerarMensagem)
			{
				yield return new ValidationResult("É necessário informar o valor do desconto em reais ou percentual.", new[] { "ValorEmReais", "ValorPercentual" });
			}
		}
	}
}

/*
 * Validates a request to edit a sale item. The quantity arrives as a string, so Validate can
 * report unparseable text separately from a non-positive amount; QuantidadeDecimal converts it
 * with the ComoQuantidade extension. The percentage and amount discounts are optional and checked
 * independently, so one request can yield several errors at once.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Models.ItemVenda
{
	public class EditarItemVendaRequestModel : IValidatableObject
	{
		[Required(ErrorMessage = "O IdItem deve ser informado")]
		public long? IdItem { get; set; }

		[Required(ErrorMessage = "O IdVenda deve ser informado")]
		public long? IdVenda { get; set; }

		public string Quantidade { get; set; }
		/// <summary>
		/// Converts again on every read. Validate reads it only after EhUmaQuantidadeValida has
		/// passed.
		/// </summary>
		public decimal QuantidadeDecimal => Quantidade.ComoQuantidade();
		public decimal? DescontoPercentual { get; set; }
		public decimal? DescontoEmReais { get; set; }

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			// Quantidade has no Required attribute, so a missing value is judged only by
			// EhUmaQuantidadeValida.
			if (Quantidade.EhUmaQuantidadeValida() == false)
			{
				yield return new ValidationResult("Informe um valor válido para a quantidade.", new[] { "Quantidade" });
			}
			else if (QuantidadeDecimal <= 0)
			{
				yield return new ValidationResult("A quantidade deve ser maior que 0 (zero).", new[] { "Quantidade" });
			}

			// At most one of the two checks can fire: 100 fails only the upper bound, -5 only the
			// lower bound, and 99.99 passes both.
			if (DescontoPercentual.HasValue)
			{
				if (DescontoPercentual.Value < 0)
				{
					yield return new ValidationResult("O desconto percentual não pode ser negativo.", new[] { "DescontoPercentual" });
				}
				if (DescontoPercentual.Value >= 100)
				{
					yield return new ValidationResult("O desconto percentual não pode ser maior ou igual a 100%.", new[] { "DescontoPercentual" });
				}
			}

			// A null value is allowed and 0 passes; only negative values fail.
			if (DescontoEmReais.HasValue && DescontoEmReais.Value < 0)
			{
				yield return new ValidationResult("O desconto em reais não pode ser negativo.", new[] { "DescontoEmReais" });
			}
		}
	}
}

/*
 * Validates a product lookup for a sale. The filter and the quantity are required strings;
 * Validate then parses the quantity and checks the optional discounts with the same rules as
 * EditarItemVendaRequestModel. IdVendedor is optional.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Models.Produto
{
	public class BuscarProdutoRequestModel : IValidatableObject
	{
		[Required(ErrorMessage = "O IdVenda é obrigatório")]
		public long? IdVenda { get; set; }

		public long? IdVendedor { get; set; }

		/// <summary>
		/// With AllowEmptyStrings false, empty or whitespace-only text fails as well as null.
		/// </summary>
		[Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar um filtro")]
		public string FiltroProduto { get; set; }

		[Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar a quantidade")]
		public string Quantidade { get; set; }
		public decimal QuantidadeDecimal => Quantidade.ComoQuantidade();

		public decimal? DescontoPercentual { get; set; }
		public decimal? DescontoEmReais { get; set; }

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			// Unparseable text is reported on its own. The positivity check runs only on a parsed
			// value, so a parsed 0 gets the second message instead.
			if (Quantidade.EhUmaQuantidadeValida() == false)
			{
				yield return new ValidationResult("Informe um valor válido para a quantidade.", new[] { "Quantidade" });
			}
			else if (QuantidadeDecimal <= 0)
			{
				yield return new ValidationResult("A quantidade deve ser maior que 0 (zero).", new[] { "Quantidade" });
			}

			// The percentage must lie in [0, 100): 100 is rejected and 99.5 is accepted.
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

			// Only negative values fail; no upper limit is checked here.
			if (DescontoEmReais.HasValue && DescontoEmReais.Value < 0)
			{
				yield return new ValidationResult("O desconto em reais não pode ser negativo.", new[] { "DescontoEmReais" });
			}
		}
	}
}

/*
 * Carries a request to add a product to a sale. IdVenda and IdProduto are required by attribute,
 * while Validate checks the quantity text and the discount.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Models.ItemVenda
{
    public class AdicionarItemVendaRequestModel : IValidatableObject
{
    [Required(ErrorMessage = "O IdVenda é obrigatório")]
    public long? IdVenda { get; set; }

    [Required(ErrorMessage = "O IdProduto é obrigatório")]
    public long? IdProduto { get; set; }

    public long? IdVendedor { get; set; }

    public string Quantidade { get; set; }
    /// <summary>
    /// Parses the text through ComoQuantidade on every read, so Validate reads it only after
    /// EhUmaQuantidadeValida accepts the text.
    /// </summary>
    public decimal QuantidadeDecimal => this.Quantidade.ComoQuantidade();

    public decimal? ValorDesconto { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (Quantidade.EhUmaQuantidadeValida())
        {
            if (QuantidadeDecimal <= 0)
                yield return new ValidationResult("A quantidade deve ser maior que 0 (zero).", new[] { "Quantidade" });
        }
        else
            yield return new ValidationResult("Informe um valor válido para a quantidade.", new[] { "Quantidade" });

        // A null discount is allowed and zero passes; only negative values fail.
        if(ValorDesconto != null && ValorDesconto < 0)
        {
            yield return new ValidationResult("O desconto não pode ser negativo.", new[] { "ValorDesconto" });
        }
    }
}
}

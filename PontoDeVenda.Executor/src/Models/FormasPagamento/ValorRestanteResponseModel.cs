/*
 * Carries the remaining amount as a non-nullable decimal, unlike PagarResponseModel.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.FormasPagamento
{
	public class ValorRestanteResponseModel
	{
		public decimal ValorRestante { get; set; }
	}
}

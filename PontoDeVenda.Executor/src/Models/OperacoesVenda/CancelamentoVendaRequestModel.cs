/*
 * Sale cancellation request that inherits the optional sale id and adds a required reason;
 * Required also rejects empty or whitespace-only text by default.
 */
using System.ComponentModel.DataAnnotations;
using PontoDeVenda.Executor.Models.Vendas;

namespace PontoDeVenda.Executor.Models.OperacoesVenda
{
    public class CancelamentoVendaRequestModel : OperacaoVendaRequestModel
    {
        [Required(ErrorMessage = "O motivo é obrigatório")]
        public string Motivo { get; set; }
    }
}

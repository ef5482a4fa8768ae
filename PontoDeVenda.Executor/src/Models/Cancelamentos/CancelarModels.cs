/*
 * Request and response shapes for cancelling a sale: validation attributes require a sale id and a
 * non-blank reason, and the response reports success with a message.
 */
using System.ComponentModel.DataAnnotations;
namespace PontoDeVenda.Executor.Models.Cancelamentos
{
    public class CancelarVendaRequestModel {
        /// <summary>
        /// IdVenda is nullable so that Required can detect an omitted id; a plain long would
        /// default to 0 and always pass.
        /// </summary>
        [Required(ErrorMessage = "É obrigatório informar a nota que deseja cancelar.")]
        public long? IdVenda { get; set; }
        
        /// <summary>
        /// With AllowEmptyStrings=false, an empty or whitespace-only reason fails just as null
        /// does.
        /// </summary>
        [Required(AllowEmptyStrings=false, ErrorMessage = "É obrigatório informar um motivo para o cancelamento.")]
        public string Motivo { get; set; }
    }

    public class CancelarVendaResponseModel {
        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }
    }
}

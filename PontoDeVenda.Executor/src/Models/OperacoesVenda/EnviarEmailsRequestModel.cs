using System.ComponentModel.DataAnnotations;
using PontoDeVenda.Executor.Models.Vendas;

namespace PontoDeVenda.Executor.Models.OperacoesVenda
{
    public class EnviarEmailsRequestModel : OperacaoVendaRequestModel
    {
        /// <summary>
        /// Several addresses travel in one string, separated by semicolons.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório informar um E-mail.")]
        public string EmailsSeparadosPorPontoEVirgula { get; set; }
    }
}

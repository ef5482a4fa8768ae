/*
 * Carries a CNPJ number, a user and a password for authentication; every property is marked
 * Required for data-annotation validation.
 */
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.Configuracao
{
    public class DadosAutenticarConfiguracaoRequestModel
    {
        [Required]
        public long Cnpj { get; set; }

        [Required]
        public string Usuario { get; set; }

        [Required]
        public string Senha { get; set; }
    }
}

/*
 * Carries the registration module as text and turns it into the TipoCadastro domain enum.
 */
using PontoDeVenda.Dominio.ControleCadastral.Enums;
using System.ComponentModel.DataAnnotations;
using Varejo.Core.Excecoes;
using Varejo.Nancy;

namespace PontoDeVenda.Executor.Models.ControleCadastral
{
    public class ControleCadastralModel
    {
        [Required(ErrorMessage = "É obrigatório informar o valor de 'Tipo de Cadastro' para ser validado.", AllowEmptyStrings = false)]
        public string Modulo { get; set; }

        public TipoCadastro BuscarTipoCadastro()
        {
            int tipoCadastro;
            // Text that does not parse as an int raises ErroVarejoException. Any parsed integer is
            // cast without a check, so "99" yields a TipoCadastro value even if no member has that
            // number.
            if (!int.TryParse(Modulo, out tipoCadastro))
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico("O parâmetro 'modulo' não representa um valor válido para a validação de 'Tipo de Cadastro'. Verifique os dados repassados e tente novamente."));

            return (TipoCadastro) tipoCadastro;
        }
    }
}

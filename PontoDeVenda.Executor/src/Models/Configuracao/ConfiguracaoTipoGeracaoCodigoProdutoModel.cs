/*
 * Holds the product code generation mode as a nullable int. The annotations limit it to 0 (manual)
 * or 1 (automatic), and it is exposed as the domain enum through an unchecked cast.
 */
using System.ComponentModel.DataAnnotations;
using PontoDeVenda.Dominio.Configuracoes.Enums;

namespace PontoDeVenda.Executor.Models.Configuracao
{
    public class ConfiguracaoTipoGeracaoCodigoProdutoModel
    {
        [Required(ErrorMessage = "Informe o tipo de 'Tipo de Geração de Código de Produto'.", AllowEmptyStrings = true)]
        [Range(0, 1, ErrorMessage = "Os valores válidos para 'Tipo de Geração de Código de Produto' são: '0 - Manual' e '1 - Automático'.")]
        public int? TipoGeracaoCodigoProduto { get; set; }

        public TipoGeracaoCodigoProduto? TipoGeracaoCodigoProdutoEnum => (TipoGeracaoCodigoProduto?) TipoGeracaoCodigoProduto;
    }
}

/*
 * Kinds of registration module that VerificadorCadastrosPendentes can check for missing
 * prerequisite data.
 */
namespace PontoDeVenda.Dominio.ControleCadastral.Enums
{
    public enum TipoCadastro
    {
        TransacaoDeVarejo,
        Produto,
        Configuracao,
        Venda
    }
}

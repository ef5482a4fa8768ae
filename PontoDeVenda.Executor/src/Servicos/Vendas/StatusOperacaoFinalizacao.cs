/*
 * Finalization outcomes numbered from 1, so the default value 0 matches no member.
 */
namespace PontoDeVenda.Executor.Servicos.Vendas
{
    public enum StatusOperacaoFinalizacao
    {
        Autorizada = 1,
        EmitidaEmContingencia = 2,
        ErroEmissao = 3,
        ErroReenvio = 4
    }
}

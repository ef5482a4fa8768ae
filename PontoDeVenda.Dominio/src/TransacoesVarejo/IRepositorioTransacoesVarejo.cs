/*
 * Retail transaction persistence, with an existence check and a lookup by abbreviation.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.TransacoesVarejo
{
    public interface IRepositorioTransacoesVarejo : IRepositorioCrud<TransacaoVarejo>
    {
        bool ExisteTransacaoDeVarejoCadastrada();

        TransacaoVarejo BuscarPorAbreviatura(string transacaoVarejo);
    }
}

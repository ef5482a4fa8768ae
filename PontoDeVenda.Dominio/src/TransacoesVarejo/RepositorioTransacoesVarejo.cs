using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.TransacoesVarejo
{
    /// <summary>
    /// Public with a parameterless constructor because the executor's product model creates one to
    /// validate the chosen transaction.
    /// </summary>
    public class RepositorioTransacoesVarejo : RepositorioCrud<TransacaoVarejo>, IRepositorioTransacoesVarejo
    {
        public bool ExisteTransacaoDeVarejoCadastrada()
        {
            return Contar<TransacaoVarejo>() > 0;
        }

        public TransacaoVarejo BuscarPorAbreviatura(string transacaoVarejo)
        {
            return BuscarUm<TransacaoVarejo>(t => t.Abreviatura == transacaoVarejo);
        }
    }
}

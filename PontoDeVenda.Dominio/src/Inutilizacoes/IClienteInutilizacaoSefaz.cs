/*
 * Contract that requests invalidation of a note number range and returns the outcome.
 */
namespace PontoDeVenda.Dominio.Inutilizacoes
{
    public interface IClienteInutilizacaoSefaz
    {
        IResultadoInutilizacaoNota SolicitarInutilizacaoDeNumeracao(IDadosInutilizacao dadosInutilizacao);
    }
}

/*
 * Product search outcomes: added, search, or grade.
 */
namespace PontoDeVenda.Executor.Models.Produto
{
    public enum TipoRetornoBuscaProduto
    {
        Adicionado,
        Pesquisa,
        Grade
    }
}

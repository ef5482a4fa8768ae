/*
 * Product search kinds with explicit values 0, 1 and 3; none has 2.
 */
namespace PontoDeVenda.Executor.Servicos.Produtos
{
    public enum TipoBuscaProduto
    {
        CodigoBarras = 0,
        CodigoInterno = 1,
        Pesquisa = 3
    }
}

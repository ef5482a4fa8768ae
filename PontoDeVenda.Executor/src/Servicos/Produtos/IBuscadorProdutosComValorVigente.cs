/*
 * Product search by filter, plus a nullable price table id.
 */
namespace PontoDeVenda.Executor.Servicos.Produtos
{
    public interface IBuscadorProdutosComValorVigente
    {
        ResultadoBuscaProdutos BuscarProdutos(string filtro, long? idTabelaPreco);
    }
}

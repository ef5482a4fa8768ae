/*
 * Declares a product search taking one string filter and returning ResultadoBuscaProdutos.
 */
namespace PontoDeVenda.Executor.Servicos.Produtos
{
    public interface IBuscadorProdutos
    {
        ResultadoBuscaProdutos BuscarProdutos(string filtro);
    }
}

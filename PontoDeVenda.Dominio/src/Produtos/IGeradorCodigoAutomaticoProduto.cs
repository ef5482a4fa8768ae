/*
 * Contract that produces a new product code as a string.
 */
namespace PontoDeVenda.Dominio.Produtos
{
    public interface IGeradorCodigoAutomaticoProduto
    {
        string GerarCodigoProduto();
    }
}

/*
 * Resolves a free-text product filter by trying three repository lookups in a fixed order:
 * barcode, then internal code, then description or reference. It returns the first one that finds
 * anything, tagged with the kind of match. A later lookup runs only when the earlier ones found
 * nothing, so a filter that matches a barcode never reaches the description search. When all three
 * come up empty, the method returns null rather than an empty ResultadoBuscaProdutos.
 */
using PontoDeVenda.Dominio.Produtos;
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Servicos.Produtos
{
    public class BuscadorProdutos : IBuscadorProdutos
    {
        private readonly IRepositorioProdutos repositorioProdutos;

        public BuscadorProdutos(IRepositorioProdutos repositorioProdutos)
        {
            this.repositorioProdutos = repositorioProdutos;
        }

        public ResultadoBuscaProdutos BuscarProdutos(string filtro)
        {
            IList<Produto> produtos = repositorioProdutos.BuscarPorCodigoBarras(filtro);
            if (ForamEncontradosProdutos(produtos))
            {
                return new ResultadoBuscaProdutos()
                {
                    TipoBuscaProduto = TipoBuscaProduto.CodigoBarras,
                    ProdutosEncontrados = produtos
                };
            }

            // The internal-code lookup yields at most one product, so a hit is wrapped in a
            // one-element array to fit ProdutosEncontrados.
            Produto produtoEncontrado = repositorioProdutos.BuscarPorCodigoInterno(filtro);
            if (produtoEncontrado != null)
            {
                return new ResultadoBuscaProdutos()
                {
                    TipoBuscaProduto = TipoBuscaProduto.CodigoInterno,
                    ProdutosEncontrados = new Produto[] { produtoEncontrado }
                };
            }

            produtos = repositorioProdutos.ConsultarPorDescricaoOuReferencia(filtro);
            if (ForamEncontradosProdutos(produtos))
            {
                return new ResultadoBuscaProdutos()
                {
                    TipoBuscaProduto = TipoBuscaProduto.Pesquisa,
                    ProdutosEncontrados = produtos
                };
            }

            return null;
        }

        /// <summary>
        /// A null list counts the same as an empty one, so a repository that returns null falls
        /// through to the next lookup.
        /// </summary>
        private static bool ForamEncontradosProdutos(IList<Produto> produtosBuscados)
        {
            return produtosBuscados != null && produtosBuscados.Count > 0;
        }
    }
}

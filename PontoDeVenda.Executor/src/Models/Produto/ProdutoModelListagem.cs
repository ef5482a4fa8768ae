/*
 * Returns a product list together with a separate total count, TotalProdutos, held as a long.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.Produto
{
    public class ProdutoModelListagem
    {
        public IList<ProdutoModel> Produtos { get; set; }
        public long TotalProdutos { get; set; }
    }
}

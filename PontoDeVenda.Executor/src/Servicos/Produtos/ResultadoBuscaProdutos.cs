/*
 * Holds a product lookup's matches tagged with its TipoBuscaProduto. FoiEncontradoApenasUmProduto
 * is true only for a non-null list with exactly one entry.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Servicos.Produtos
{
    public class ResultadoBuscaProdutos
    {
        public TipoBuscaProduto TipoBuscaProduto { get; set; }

        public IList<Dominio.Produtos.Produto> ProdutosEncontrados { get; set; }

        public bool FoiEncontradoApenasUmProduto()
        {
            if (ProdutosEncontrados == null) { return false; }

            return ProdutosEncontrados.Count == 1;
        }
    }
}

/*
 * Queries products for in-use checks on units and transactions, duplicate checks on code and
 * description, filtered paging and lookups. Paging and counting share one filter builder, so a
 * page and its total always apply the same condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using PontoDeVenda.Dominio.Produtos.Enums;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Produtos
{
    internal class RepositorioProdutos : RepositorioCrud<Produto>, IRepositorioProdutos
    {
        public bool AUnidadeMedidaEstahSendoUtilizada(long idUnidadeMedida)
        {
            // A unit counts as used if it is a product's main unit or its tax unit.
            return Contar<Produto>(p => p.UnidadeMedida.Id == idUnidadeMedida
                                        || p.UnidadeMedidaTributacao.Id == idUnidadeMedida) > 0;
        }

        public bool ATransacaoVarejoEstahSendoUtilizada(long idTransacaoVarejo)
        {
            return Contar<Produto>(p => p.TransacaoVarejo.Id == idTransacaoVarejo) > 0;
        }

        public bool OCodigoProdutoEstaSendoUsado(string codigoProduto, long? idProduto = null)
        {
            // Null becomes 0, so no product is excluded. When editing, pass the product's own id
            // so it does not match itself: product 5 with code A, checking A with id 5, gives
            // false unless another product has A.
            var id = idProduto ?? 0;
            return Contar<Produto>(p => p.Codigo == codigoProduto && p.Id != id) > 0;
        }

        /// <summary>
        /// The page arrives numbered from 0 (the caller shifts it), ordered by description.
        /// </summary>
        public IList<Produto> BuscarTodosPaginados(int pagina, int quantidadeRegistrosPorPagina, TipoFiltro tipoFiltro, string filtro)
        {
            var ordenacao = new Dictionary<Expression<Func<Produto, object>>, bool> { { p => p.Descricao, true } };
            // Base paging starts at 1, so caller page 0 becomes page 1 here; results are ordered
            // by description.
            return BuscarTodosPaginados(pagina + 1, quantidadeRegistrosPorPagina, Filtros(tipoFiltro, filtro), ordenacao);
        }

        public int ObterTotalRegistros(TipoFiltro tipoFiltro, string filtro)
        {
            // Uses the same filters as the page, so the total matches what paging walks through.
            return (int)Contar(Filtros(tipoFiltro, filtro));
        }

        public bool ExistemProdutosCadastrados()
        {
            return Contar<Produto>() > 0;
        }

        public IList<Produto> BuscarPorCodigoBarras(string codigoBarras)
        {
            // A list is returned because nothing here stops several products from sharing a
            // barcode.
            return BuscarTodos<Produto>(p => p.EAN == codigoBarras);
        }

        public Produto BuscarPorCodigoInterno(string codigoInterno)
        {
            return BuscarUm<Produto>(p => p.Codigo == codigoInterno);
        }

        public IList<Produto> ObterTodos()
        {
            return ObterTodos<Produto>();
        }

        public IList<Produto> ConsultarPorDescricaoOuReferencia(string filtro)
        {
            // Matches a substring in either field and returns every match, with no paging.
            return BuscarTodos<Produto>(p => p.Descricao.Contains(filtro) || p.Referencia.Contains(filtro));
        }

        public IEnumerable<decimal> BuscarValoresUnitariosDosProdutos(IEnumerable<Produto> produtos)
        {
            // Reads the prices already held on the given objects, in input order, with no query of
            // its own.
            return produtos.Select(p => p.ValorUnitario).ToList();
        }

        public bool ADescricaoProdutoEstaSendoUsada(string descricao, long? idProduto = null)
        {
            var id = idProduto ?? 0;
            return Contar<Produto>(p => p.Descricao == descricao && p.Id != id) > 0;
        }

        private static IList<Expression<Func<Produto, bool>>> Filtros(TipoFiltro tipoFiltro, string filtro)
        {
            var filtros = new List<Expression<Func<Produto, bool>>>();
            // Barcode and code match exactly, while reference and description match by substring.
            // Any other filter type adds nothing, so every product passes.
            switch (tipoFiltro)
            {
                case TipoFiltro.CodigoDeBarras:
                    filtros.Add(p => p.EAN == filtro);
                    break;
                case TipoFiltro.CodigoDoProduto:
                    filtros.Add(p => p.Codigo == filtro);
                    break;
                case TipoFiltro.Referencia:
                    filtros.Add(p => p.Referencia.Contains(filtro));
                    break;
                case TipoFiltro.Descricao:
                    filtros.Add(p => p.Descricao.Contains(filtro));
                    break;
            }
            return filtros;
        }
    }
}

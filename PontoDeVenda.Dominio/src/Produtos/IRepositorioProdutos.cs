/*
 * Product persistence on top of the generic CRUD repository. It adds checks of whether a unit,
 * transaction, code or description is in use, a paged filtered listing with a count that takes the
 * same filter, and lookups by barcode, internal code or text.
 */
using System.Collections.Generic;
using PontoDeVenda.Dominio.Produtos.Enums;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Produtos
{
    public interface IRepositorioProdutos : IRepositorioCrud<Produto>
    {
        bool AUnidadeMedidaEstahSendoUtilizada(long idUnidadeMedida);

        bool ATransacaoVarejoEstahSendoUtilizada(long idTransacaoVarejo);

        /// <summary>
        /// When idProduto is given, the check can leave that product out, so an edit does not match
        /// its own code.
        /// </summary>
        bool OCodigoProdutoEstaSendoUsado(string codigoProduto, long? idProduto = null);

        IList<Produto> BuscarTodosPaginados(int pagina, int quantidadeRegistrosPorPagina, TipoFiltro tipoFiltro, string filtro);

        int ObterTotalRegistros(TipoFiltro tipoFiltro, string filtro);

        bool ExistemProdutosCadastrados();

        /// <summary>
        /// Returns a list, so one barcode can match several products; BuscarPorCodigoInterno
        /// returns a single product.
        /// </summary>
        IList<Produto> BuscarPorCodigoBarras(string codigoBarras);

        Produto BuscarPorCodigoInterno(string codigoInterno);

        IList<Produto> ObterTodos();

        IList<Produto> ConsultarPorDescricaoOuReferencia(string filtro);

        IEnumerable<decimal> BuscarValoresUnitariosDosProdutos(IEnumerable<Produto> produtos);

        bool ADescricaoProdutoEstaSendoUsada(string descricao, long? idProduto = null);
    }
}

/*
 * Exposes the product HTTP routes under the "produtos" base path as a Nancy module. Each handler
 * delegates to ServicoProdutos and wraps the result in ResultadoOperacao. The search, insert and
 * update handlers cast the request model taken from b, whose type is given at route registration.
 * The listing handler binds its query values itself and also reads block data from
 * ServicoBloqueios.
 */
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.Produtos;
using Varejo.Nancy.Responses;
using PontoDeVenda.Executor.Servicos.Bloqueios;
using PontoDeVenda.Executor.Models.Produto;
using Nancy.ModelBinding;
using Nancy;
using PontoDeVenda.Dominio.Produtos.Enums;

namespace PontoDeVenda.Executor.Modules
{
    public class ProdutosModule : VarejoBaseModule
    {
        public ProdutosModule(ServicoProdutos servicoProdutos, ServicoBloqueios servicoBloqueios)
            : base("produtos")
        {

            Post["/buscar", default(Transacao), typeof(BuscarProdutoRequestModel), false] = b =>
            {
                var model = (BuscarProdutoRequestModel)b.model;

                var produtoBuscado = servicoProdutos.Buscar(model);

                return ResultadoOperacao.ComSucesso(produtoBuscado);
            };

            Get["/", default(Transacao), typeof(ProdutoModelListagemPaginacao), false] = b =>
            {
                var model = this.Bind<ProdutoModelListagemPaginacao>();
                // Calling .Value on Pagina, QuantidadeItensPorPagina and TipoFiltro throws
                // InvalidOperationException if the request leaves them out. TipoFiltro is cast
                // from its numeric value to the domain enum.
                var listagem = servicoProdutos.BuscarTodos(model.Pagina.Value, model.QuantidadeItensPorPagina.Value, (TipoFiltro)model.TipoFiltro.Value, model.Filtro);
                var modelBloqueios = servicoBloqueios.RetornarDadosBloqueiosOuPadrao();

                // Both DataBloqueio and OnboardingCompleto are unwrapped with .Value, so the block
                // data returned must carry both of them.
                return ResultadoOperacao.ComBloqueio(listagem, modelBloqueios.DataBloqueio.Value, modelBloqueios.OnboardingCompleto.Value);

            };

            Get["/{id:long}", default(Transacao), null, false] = b =>
            {
                // The {id:long} constraint lets only integer ids match this route, which is what
                // the cast of b.id relies on.
                var produto = servicoProdutos.BuscarProduto((long)b.id);

                return ResultadoOperacao.ComSucesso(produto);
            };

            Post["/", default(Transacao), typeof(ProdutoModel), false] = b =>
            {
                var model = (ProdutoModel)b.Model;

                servicoProdutos.InserirProduto(model);

                return ResultadoOperacao.ComSucesso();

            };

            Put["/{id:long}", default(Transacao), typeof(ProdutoModel), false] = b =>
            {
                var model = (ProdutoModel)b.Model;

                // The id comes from the route rather than from the body, so the route id decides
                // which product is edited.
                servicoProdutos.EditarProduto((long)b.id, model);

                return ResultadoOperacao.ComSucesso();

            };

            Delete["/{id:long}", default(Transacao), null, false] = b =>
            {
                servicoProdutos.ExcluirProduto((long)b.id);

                return ResultadoOperacao.ComSucesso();

            };

            Post["/gerar-codigo-produto", default(Transacao), null, false] = b =>
            {
                var codigoGerado = servicoProdutos.GerarCodigoProduto();

                return ResultadoOperacao.ComSucesso(codigoGerado);
            };

            Get["/existem-produtos-cadastrados", default(Transacao), null, false] = b =>
            {
                var existemProdutos = servicoProdutos.ExistemProdutosCadastrados();

                return ResultadoOperacao.ComSucesso(existemProdutos);
            };
        }
    }
}

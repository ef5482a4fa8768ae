/*
 * Exposes four POST routes under /pagamentovenda for resuming, adding, deleting and discounting
 * sale payments. Each route is registered with Transacao.Padrao and a request model type. The
 * handler reads the bound object from parametros.model and passes it to ServicoPagamentoVenda. The
 * service's result is wrapped in a successful ResultadoOperacao. Failures are not caught here, so
 * any exception from the service leaves the handler unhandled.
 */
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.PagamentoVenda;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public class PagamentoVendaModule : VarejoBaseModule
    {
        public PagamentoVendaModule(ServicoPagamentoVenda servicoPagamentoVenda) : base("/pagamentovenda")
        {
            Post["/retomar", Transacao.Padrao, typeof(Models.PagamentosVenda.RetomarPagamentoVendaRequestModel), true] = parametros =>
            {
                // Assigning the dynamic value to a typed variable converts it at runtime, just as
                // the explicit casts in the other routes do.
                Models.PagamentosVenda.RetomarPagamentoVendaRequestModel model = parametros.model;
                var resultadoAdicionar = servicoPagamentoVenda.Retomar(model);
                return ResultadoOperacao.ComSucesso(resultadoAdicionar);
            };

            Post["/adicionar", Transacao.Padrao, typeof(Models.PagamentosVenda.AdicionarPagamentoVendaRequestModel), true] = parametros =>
            {
                var model = (Models.PagamentosVenda.AdicionarPagamentoVendaRequestModel)parametros.model;
                var resultadoAdicionar = servicoPagamentoVenda.Adicionar(model);
                return ResultadoOperacao.ComSucesso(resultadoAdicionar);
            };

            Post["/excluir", Transacao.Padrao, typeof(Models.PagamentosVenda.ExcluirPagamentoVendaRequestModel), true] = parametros =>
            {
                var model = (Models.PagamentosVenda.ExcluirPagamentoVendaRequestModel)parametros.model;
                var resultadoExcluir = servicoPagamentoVenda.Excluir(model);
                return ResultadoOperacao.ComSucesso(resultadoExcluir);
            };

            Post["/desconto", Transacao.Padrao, typeof(Models.PagamentosVenda.DescontoPagamentoVendaRequestModel), true] = parametros =>
            {
                var model = (Models.PagamentosVenda.DescontoPagamentoVendaRequestModel)parametros.model;
                // RemoverDesconto runs before Desconto on the same model, and only Desconto's
                // result is returned to the client.
                servicoPagamentoVenda.RemoverDesconto(model);

                var resultadoEntregaDesconto = servicoPagamentoVenda.Desconto(model);
                return ResultadoOperacao.ComSucesso(resultadoEntregaDesconto);
            };
        }
    }
}

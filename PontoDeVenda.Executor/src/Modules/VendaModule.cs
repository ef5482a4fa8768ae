/*
 * Exposes sale operations as Nancy routes under the "venda" base path. Each handler reads its
 * request model from the route argument, hands it to the one ServicoVendas injected in the
 * constructor, and wraps the outcome in ResultadoOperacao.ComSucesso. The GET routes look a sale
 * up by IdVenda, while the POST routes start a sale, set its consumer, finalize it and cancel it.
 * No handler here catches exceptions thrown by the service.
 */
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Models.Cancelamentos;
using PontoDeVenda.Executor.Models.Vendas;
using PontoDeVenda.Executor.Servicos.Vendas;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public class VendaModule : VarejoBaseModule
    {
        /// <summary>
        /// Every handler is a closure over servicoVendas, so all routes of this module share the
        /// instance passed in here.
        /// </summary>
        public VendaModule(ServicoVendas servicoVendas) : base("venda")
        {
            // Each registration passes a transaction mode, a request model type and a flag after
            // the path; only /iniciar and /finalizar set that flag to true.
            Get["email-destacado-nota", Transacao.Nenhuma, typeof(OperacaoVendaRequestModel), false] = p => {
                OperacaoVendaRequestModel model = p.Model;
                string resposta = servicoVendas.ObterEmailDestacadoNota(model.IdVenda.Value);
                return ResultadoOperacao.ComSucesso(resposta);
            };

            Get["detalhes-para-exibicao", Transacao.Nenhuma, typeof(OperacaoVendaRequestModel), false] = p => {
                OperacaoVendaRequestModel model = p.Model;
                DetalhesVendaResponseModel retorno = servicoVendas.ObterDetalhesVenda(model.IdVenda.Value);
                return ResultadoOperacao.ComSucesso(retorno);
            };

            Post["/iniciar", Transacao.Nenhuma, typeof(IniciarVendaRequestModel), true] = p => {
                IniciarVendaRequestModel model = p.model;
                IniciarVendaResponseModel retorno = servicoVendas.IniciarVenda(model);
                return ResultadoOperacao.ComSucesso(retorno);
            };

            // DefinirConsumidor returns nothing, so this route answers with a success result that
            // carries no payload.
            Post["/definir-consumidor", Transacao.Nenhuma, typeof(DefinirConsumidorRequestModel), false] = p => {
                DefinirConsumidorRequestModel model = p.model;
                servicoVendas.DefinirConsumidor(model);
                return ResultadoOperacao.ComSucesso();
            };

            // This is the only route here registered with Transacao.Serializavel; every other
            // route uses Transacao.Nenhuma.
            Post["/finalizar", Transacao.Serializavel, typeof(FinalizarVendaRequestModel), true] = p => {
                FinalizarVendaRequestModel model = p.model;
                FinalizarVendaResponseModel retorno = servicoVendas.FinalizarVenda(model);
                return ResultadoOperacao.ComSucesso(retorno);
            };

            Post["/cancelar", Transacao.Nenhuma, typeof(CancelarVendaRequestModel), false] = p => {
                CancelarVendaRequestModel model = p.model;
                CancelarVendaResponseModel retorno = servicoVendas.CancelarVenda(model);
                return ResultadoOperacao.ComSucesso(retorno);
            };
        }
    }
}

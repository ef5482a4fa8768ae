/*
 * Exposes item-of-sale operations as HTTP routes under the item-venda base path: add (POST), edit
 * (PUT) and delete (POST). Each handler reads a typed request model from its dynamic argument and
 * passes it to the injected ServicoItemVenda. The service's result is wrapped as a successful
 * operation response.
 */
using Nancy;
using PontoDeVenda.Executor.Models.ItemVenda;
using PontoDeVenda.Executor.Servicos.ItemVenda;
using PontoDeVenda.Executor.Modules.Base;

namespace PontoDeVenda.Executor.Modules
{
    public class ItemVendaModule : VarejoBaseModule
    {
        /// <summary>
        /// All handlers are registered here and capture this one service instance.
        /// </summary>
        public ItemVendaModule(ServicoItemVenda servico) : base("item-venda")
        {
            Post["/adicionar", Transacao.SomenteLeitura, typeof(AdicionarItemVendaRequestModel), true] = b =>
            {
                AdicionarItemVendaRequestModel model = b.model;

                AdicionarItemVendaResponseModel resultado = servico.AdicionarItem(model);

                return Varejo.Nancy.Responses.ResultadoOperacao.ComSucesso(resultado);
            };

            Put["/editar", Transacao.SomenteLeitura, typeof(EditarItemVendaRequestModel), true] = b =>
            {
                EditarItemVendaRequestModel model = b.model;

                EditarItemVendaResponseModel resultado = servico.EditarItem(model);

                return Varejo.Nancy.Responses.ResultadoOperacao.ComSucesso(resultado);
            };

            // Unlike the two routes above, deletion declares the Persistencia transaction mode
            // instead of SomenteLeitura.
            Post["/excluir", Transacao.Persistencia, typeof(ExcluirItemVendaRequestModel), true] = b =>
            {
                ExcluirItemVendaRequestModel model = b.model;

                ExcluirItemVendaResponseModel resultado = servico.ExcluirItem(model);

                return Varejo.Nancy.Responses.ResultadoOperacao.ComSucesso(resultado);
            };
        }
    }
}

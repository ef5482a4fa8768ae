/*
 * Exposes consumer records over HTTP under the "consumidores" base path, registering every route
 * in the constructor so that each handler closes over the two injected services. Handlers take the
 * bound request model or the route id, call ServicoConsumidores, and wrap the outcome in
 * ResultadoOperacao. The listing route also reads block data from ServicoBloqueios and sends its
 * date and onboarding flag along with the search result.
 */
using PontoDeVenda.Executor.Models.Consumidores;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.Bloqueios;
using PontoDeVenda.Executor.Servicos.Consumidores;
using Varejo.Core.Excecoes;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public class ConsumidoresModule : VarejoBaseModule
    {
        public ConsumidoresModule(ServicoConsumidores servicoConsumidores, ServicoBloqueios servicoBloqueios) : base("consumidores")
        {
            // This is the only route that uses both services: the consumer search runs first, then
            // the block data is read, and both go into one response.
            Get["/", default(Transacao), typeof(BuscarConsumidoresRequestModel)] = _ => 
            {
                BuscarConsumidoresRequestModel request = _.model;
                var response = servicoConsumidores.BuscarConsumidores(request);
                var dadosBloqueio = servicoBloqueios.RetornarDadosBloqueiosOuPadrao();
                return ResultadoOperacao.ComBloqueio(response, dadosBloqueio.DataBloqueio.Value, dadosBloqueio.OnboardingCompleto.Value);
            };

            // The long constraint means only numeric ids reach this handler. A null lookup becomes
            // a not-found failure that carries the requested id.
            Get["/{id:long}"] = _ =>
            {
                var consumidor = servicoConsumidores.ObterConsumidor(_.id);

                return consumidor != null ?
                    ResultadoOperacao.ComSucesso(consumidor) :
                    ResultadoOperacao.ComFalha(new ErroOperacao(ErrosVarejo.Vendas.ConsumidorNaoEncontrado(_.id)));
            };

            Get["/obter-total-consumidores"] = _ => 
            {
                var totalDeConsumidores = servicoConsumidores.ObterTotalConsumidores();
                return ResultadoOperacao.ComSucesso(totalDeConsumidores);
            };

            Post["/", default(Transacao), typeof(SalvarConsumidorRequestModel)] = _ =>
            {
                var model = (SalvarConsumidorRequestModel)_.model;
                var response = servicoConsumidores.CriarConsumidor(model);
                return ResultadoOperacao.ComSucesso(response);
            };

            // The consumer id comes from the route, not the body, and a successful edit returns no
            // data.
            Put["/{id:long}", default(Transacao), typeof(SalvarConsumidorRequestModel)] = _ =>
            {
                var model = (SalvarConsumidorRequestModel)_.model;
                servicoConsumidores.EditarInformacoesDoConsumidor(_.id, model);
                return ResultadoOperacao.ComSucesso();
            };

            Delete["/{id:long}"] = _ =>
            {
                servicoConsumidores.ExcluirConsumidor(_.id);
                return ResultadoOperacao.ComSucesso();
            };
        }
    }
}

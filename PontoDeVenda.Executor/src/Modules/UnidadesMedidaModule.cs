/*
 * Exposes HTTP routes under /unidades-medida for listing, fetching, creating, editing and deleting
 * units of measure, each delegating to ServicoUnidadesMedida and wrapping the outcome in
 * ResultadoOperacao. Only the list route also consults ServicoBloqueios and attaches its block
 * date and onboarding flag to the response.
 */
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Models.UnidadesMedida;
using PontoDeVenda.Executor.Servicos.UnidadesMedida;
using PontoDeVenda.Executor.Servicos.Bloqueios;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public class UnidadesMedidaModule : VarejoBaseModule
    {
        public UnidadesMedidaModule(ServicoUnidadesMedida servicoUnidadesMedida, ServicoBloqueios servicoBloqueios)
            : base("/unidades-medida")
        {
            Get["/"] = _ =>
            {
                // The list response joins two independent reads, all units and the blocking data,
                // into one ComBloqueio result.
                var unidades = servicoUnidadesMedida.BuscarTodos();
                var bloqueiosDados = servicoBloqueios.RetornarDadosBloqueiosOuPadrao();
                // Both DataBloqueio and OnboardingCompleto are read with .Value, so each must hold
                // a value or the call throws before any response is built.
                return ResultadoOperacao.ComBloqueio(
                    unidades,
                    bloqueiosDados.DataBloqueio.Value,
                    bloqueiosDados.OnboardingCompleto.Value);
            };

            // The {id:long} constraint means only numeric ids reach this handler, and the dynamic
            // b.id is cast to long before the lookup.
            Get["/{id:long}"] = b => ResultadoOperacao.ComSucesso(servicoUnidadesMedida.BuscarUnidadeMedida((long)b.id));

            Post["/", typeof(UnidadeMedidaModel)] = b =>
            {
                UnidadeMedidaModel Model = b.Model;
                servicoUnidadesMedida.InserirUnidadeMedida(Model);
                return ResultadoOperacao.ComSucesso();
            };

            Put["/{id:long}", typeof(UnidadeMedidaModel)] = b =>
            {
                var id = (long)b.id;
                UnidadeMedidaModel Model = b.Model;

                servicoUnidadesMedida.EditarUnidadeMedida(id, Model);
                return ResultadoOperacao.ComSucesso();
            };

            Delete["/{id:long}"] = b =>
            {
                var id = (long)b.id;

                servicoUnidadesMedida.ExcluirUnidadeMedida(id);
                return ResultadoOperacao.ComSucesso();
            };
        }
    }
}

/*
 * Exposes seller (vendedores) operations as HTTP routes: listing, fetching by id, inserting,
 * editing and deleting, each handed to ServicoVendedores. The listing route also reads blocking
 * data from ServicoBloqueios and returns it with the sellers. Write routes return a success result
 * without a payload.
 */
#region using

using Newtonsoft.Json;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.Bloqueios;
using PontoDeVenda.Executor.Servicos.Vendedores;
using Varejo.Nancy.Responses;

#endregion

namespace PontoDeVenda.Executor.Modules
{
    public class VendedoresModule : VarejoBaseModule
    {
        public VendedoresModule(ServicoVendedores servicoVendedores, ServicoBloqueios servicoBloqueios)
            : base("vendedores")
        {
            // Both services are called on each request, so the list always carries the current
            // blocking date and onboarding flag.
            Get["/"] = _ =>
            {
                var vendedores = servicoVendedores.BuscarVendedores();
                var dadosBloqueio = servicoBloqueios.RetornarDadosBloqueiosOuPadrao();

                // Reading Value requires both nullable fields to be set; a null would throw
                // InvalidOperationException here.
                return ResultadoOperacao.ComBloqueio(vendedores, dadosBloqueio.DataBloqueio.Value, dadosBloqueio.OnboardingCompleto.Value);
            };

            // The long constraint makes this route match only integer ids.
            Get["/{id:long}"] = _ =>
            {
                var vendedor = servicoVendedores.BuscarVendedor((long?)_.id);
                return ResultadoOperacao.ComSucesso(vendedor);
            };

            Post["/", null, typeof(Models.Vendedores.VendedorModel)] = _ =>
            {
                Models.Vendedores.VendedorModel vendedorModel = (Models.Vendedores.VendedorModel)_.Model;
                servicoVendedores.InserirVendedor(vendedorModel);

                return ResultadoOperacao.ComSucesso();
            };

            Put["/{id:long}", null, typeof(Models.Vendedores.VendedorModel)] = _ =>
            {
                // The route constraint guarantees id is numeric, so the cast holds.
                long id = (long)_.id;
                Models.Vendedores.VendedorModel vendedorModel = (Models.Vendedores.VendedorModel)_.Model;
                servicoVendedores.EditarVendedor(id, vendedorModel);

                return ResultadoOperacao.ComSucesso();
            };

            // Deletion is keyed only by the route id, with no request body.
            Delete["/{id:long}"] = _ =>
            {
                long id = (long)_.id;
                servicoVendedores.ExcluirVendedor(id);

                return ResultadoOperacao.ComSucesso();
            };
        }
    }
}

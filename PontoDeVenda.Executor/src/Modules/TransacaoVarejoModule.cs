/*
 * Exposes create, read, update and delete routes for retail transactions under the
 * /transacao-varejo prefix. Each route hands its work to ServicoTransacoesVarejo and wraps the
 * outcome in ResultadoOperacao. The listing route also adds lock data from ServicoBloqueios, so
 * the client gets both in one response.
 */
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.Bloqueios;
using PontoDeVenda.Executor.Servicos.TransacoesVarejo;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public class TransacaoVarejoModule : VarejoBaseModule
    {
        public TransacaoVarejoModule(ServicoTransacoesVarejo servicoTransacoesVarejo, ServicoBloqueios servicoBloqueios)
            : base("/transacao-varejo")
        {
            Get["/"] = _ =>
            {
                var transacoes = servicoTransacoesVarejo.BuscarTodos();
                var dadosBloqueio = servicoBloqueios.RetornarDadosBloqueiosOuPadrao();

                // The list is returned together with the lock date and the onboarding flag taken
                // from the lock data.
                return ResultadoOperacao.ComBloqueio(transacoes, dadosBloqueio.DataBloqueio.Value, dadosBloqueio.OnboardingCompleto.Value);
            };

            Get["/{id:long}"] = b =>
            {
                // The {id:long} constraint lets only numeric ids reach this route, and the dynamic
                // parameter is converted to long here.
                long id = b.id;
                var transacaoVarejo = servicoTransacoesVarejo.BuscarTransacaoVarejo(id);
                return ResultadoOperacao.ComSucesso(transacaoVarejo);
            };

            Post["/", default(Transacao), typeof(Models.TransacoesVarejo.TransacaoVarejoModel)] = b => 
            {
                // The request body is read from b.Model and cast to the model type given in the
                // route declaration.
                var model = (Models.TransacoesVarejo.TransacaoVarejoModel)b.Model;
                servicoTransacoesVarejo.InserirTransacaoVarejo(model);
                return ResultadoOperacao.ComSucesso();
            };

            Put["/{id:long}", default(Transacao), typeof(Models.TransacoesVarejo.TransacaoVarejoModel)] = b =>
            {
                long id = b.id;
                var model = (Models.TransacoesVarejo.TransacaoVarejoModel)b.Model;
                // The id comes from the route, not from the model, so the two are passed
                // separately.
                servicoTransacoesVarejo.EditarTransacaoVarejo(id, model);
                return ResultadoOperacao.ComSucesso();
            };

            Delete["/{id:long}"] = b =>
            {
                long id = b.id;
                servicoTransacoesVarejo.ExcluirTransacaoVarejo(id);
                return ResultadoOperacao.ComSucesso();
            };
        }
    }
}

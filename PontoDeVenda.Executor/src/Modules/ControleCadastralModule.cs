/*
 * Exposes a GET route at "/verificar" under the "dependencias" base path. It binds the request
 * into a registration-check model and asks the service for pending registration items of the
 * requested kind. It returns them wrapped as a success result.
 */
using NHibernate.Linq;
using Nancy.ModelBinding;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.ControleCadastral;
using Varejo.Nancy;
using Varejo.Nancy.Responses;
using PontoDeVenda.Executor.Models.ControleCadastral;

namespace PontoDeVenda.Executor.Modules
{
    public class ControleCadastralModule : VarejoBaseModule
    {
        public ControleCadastralModule(ServicoControleCadastral servicoControleCadastral) : base("dependencias")
        {
            Get["/verificar", Transacao.Nenhuma, typeof(ControleCadastralModel), false] = _ =>
            {
                var resquest = this.Bind<ControleCadastralModel>();
                var pendenciasCadastro = servicoControleCadastral.VerificarPendencias(resquest.BuscarTipoCadastro());

                // Whatever the service returns, including an empty set, is reported as a success.
                return ResultadoOperacao.ComSucesso(pendenciasCadastro);
            };
        }
    }
}

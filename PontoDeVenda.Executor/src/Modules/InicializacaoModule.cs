/*
 * Lets the client poll startup state. One route waits until the database has finished
 * initializing, and the other reports the current startup flow from ServicoControleCadastral.
 */
using System.Threading;
using System.Threading.Tasks;
using PontoDeVenda.Executor.Sistema;
using Nancy;
using PontoDeVenda.Executor.Servicos.ControleCadastral;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
	public class InicializacaoModule : NancyModule
	{
		public InicializacaoModule(ServicoControleCadastral servicoControleCadastral)
		{
			Get["inicializou"] = _ =>
			{
				var tarefa = new TaskFactory<bool>().StartNew(() =>
				{
					while ( !InicializadorServicoNancy.BancoFoiInicializadoComSucesso )
						Thread.Sleep(300);
					return true;
				});
				// Blocking on Result holds the request open, rechecking the flag every 300 ms, so
				// the route only ever answers true.
				var resultado = tarefa.Result;
				return ResultadoOperacao.ComSucesso(resultado);
			};
			Get["estado-fluxo"] = _ =>
			{
				var estado = servicoControleCadastral.ObterFluxoInicializacao();
				return ResultadoOperacao.ComSucesso(estado);
			};
		}
	}
}

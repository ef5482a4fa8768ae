/*
 * Exposes ServicoInutilizacao under the "inutilizacao" path. GET binds the query into a
 * BuscarInutilizacoesRequestModel and returns what BuscarInutilizacoes finds. POST binds the body
 * into an InutilizarNumeracaoRequestModel and returns the result of InutilizarNumeracao, both
 * wrapped as success.
 */
using PontoDeVenda.Executor.Models.Inutilizacoes;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.Inutilizacoes;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
	public class InutilizacaoModule : VarejoBaseModule
	{
		public InutilizacaoModule(ServicoInutilizacao servicoInutilizacao)
			: base("inutilizacao")
		{
			Get["/", typeof(BuscarInutilizacoesRequestModel)] = _ =>
			{
				var filtro = (BuscarInutilizacoesRequestModel)_.Model;
				var inutilizacoes = servicoInutilizacao.BuscarInutilizacoes(filtro);

				return ResultadoOperacao.ComSucesso(inutilizacoes);
			};

			Post["/", typeof(InutilizarNumeracaoRequestModel)] = req =>
			{
				var requisicao = (InutilizarNumeracaoRequestModel)req.model;
				var inutilizacao = servicoInutilizacao.InutilizarNumeracao(requisicao);
				return ResultadoOperacao.ComSucesso(inutilizacao);
			};
		}
	}
}

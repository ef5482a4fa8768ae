/*
 * Exposes a calculator module, built with the path "calculadora", that turns a percentage of a
 * value into an amount using the injected CalculadoraDesconto.
 */
using Nancy.ModelBinding;
using PontoDeVenda.Dominio.Vendas.Calculadores;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Models.Calculadora;
using Varejo.Nancy.Responses;

using Transacao = PontoDeVenda.Executor.Modules.Base.Transacao;

namespace PontoDeVenda.Executor.Modules
{
	public class CalculadoraModule : VarejoBaseModule
	{
		public CalculadoraModule(CalculadoraDesconto calculadoraDesconto) : base("calculadora")
		{
			// Runs with Transacao.SemTransacao because it only computes. Valor and Percentual are
			// bound from the request, and the amount is always returned through
			// ResultadoOperacao.ComSucesso.
			Get["percentualEmReais", Transacao.SemTransacao] = _ => {
				var request = this.Bind<PercentualEmReaisRequestModel>();
				var percentualEmReais = calculadoraDesconto.CalcularDescontoAplicado(request.Valor, request.Percentual);

				return ResultadoOperacao.ComSucesso(new PercentualEmReaisResponseModel { Valor = percentualEmReais });
			};
		}
	}
}

/*
 * Implements IEnviadorErros by passing the exception, error data and tags unchanged to
 * RaygunVarejo.Enviar.
 */
using System;
using System.Collections;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Executor.Raygun
{
	public class EnviadorErrosViaRaygun : IEnviadorErros
	{
		public void Enviar(Exception excecao, IDictionary dadosErro, params string[] tags)
		{
			RaygunVarejo.Enviar(excecao, dadosErro, tags);
		}
	}
}

using System;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// Marks the sale situations that warn the user that the note is not authorized.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class DeveMostrarAvisoNaoAutorizacaoAttribute : Attribute
	{
		public DeveMostrarAvisoNaoAutorizacaoAttribute(bool deveMostrar)
		{
			DeveMostrar = deveMostrar;
		}

		public bool DeveMostrar { get; private set; }
	}
}

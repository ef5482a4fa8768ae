/*
 * Base for serializable print entities. It holds Identificacao and tests whether the runtime type
 * exactly equals a given Type, so a subclass never matches its base.
 */
using System;
 
namespace PrintService.Dominio.Entidades
{
	[Serializable]
	public abstract class EntidadeImpressao
	{
		public const string ChaveRabbit = "identificador_entidade_impressao";
		public string Identificacao { get; set; }

		public bool TipoObjetoFilaImpressao(Type tipoObjeto)
		{
			return GetType() == tipoObjeto;
		}
	}
}

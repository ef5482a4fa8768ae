using System;
using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// Why a sale's note was not authorized, at the time it happened.
	/// </summary>
	public class MotivoNaoAutorizacao : Entidade
	{
		/// <summary>
		/// Longer reasons are cut to the column size.
		/// </summary>
		private const int TamanhoMaximoMotivo = 500;

		protected MotivoNaoAutorizacao()
		{
		}

		public virtual string Motivo { get; set; }

		public virtual DateTime DataHoraOcorrencia { get; set; }

		public virtual Venda Venda { get; protected set; }

		public static MotivoNaoAutorizacao Criar(string motivo, Venda venda)
		{
			var motivoNaoAutorizacao = new MotivoNaoAutorizacao
			{
				Motivo = motivo != null && motivo.Length > TamanhoMaximoMotivo ? motivo.Substring(0, TamanhoMaximoMotivo) : motivo,
				DataHoraOcorrencia = DateTime.Now,
				Venda = venda
			};
			venda.MotivosNaoAutorizacao.Add(motivoNaoAutorizacao);
			return motivoNaoAutorizacao;
		}
	}
}

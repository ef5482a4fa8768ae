using System.Collections.Generic;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Vendas.AcoesAplicaveis
{
	/// <summary>
	/// What the sales list offers per situation: an authorized note can be printed, e-mailed,
	/// exported or cancelled; a note pending correction can be edited, sent again or have its
	/// number cancelled or voided; a contingency note can be printed and sent.
	/// </summary>
	internal class GeradorDeAcoesAplicaveisParaVendas : IGeradorDeAcoesAplicaveisParaVendas
	{
		public IList<AcaoAplicavelVenda> ParaSituacao(SituacaoVenda situacao)
		{
			switch (situacao)
			{
				case SituacaoVenda.Autorizada:
					return new[] { AcaoAplicavelVenda.Imprimir, AcaoAplicavelVenda.Email, AcaoAplicavelVenda.Pdf, AcaoAplicavelVenda.Xml, AcaoAplicavelVenda.Cancelar };
				case SituacaoVenda.EmContingencia:
					return new[] { AcaoAplicavelVenda.Imprimir, AcaoAplicavelVenda.Pdf, AcaoAplicavelVenda.Reenviar };
				case SituacaoVenda.PendenteCorrecao:
					return new[] { AcaoAplicavelVenda.Editar, AcaoAplicavelVenda.Reenviar, AcaoAplicavelVenda.CancelarOuInutilizar };
				case SituacaoVenda.EmProcessamento:
					return new[] { AcaoAplicavelVenda.CancelarOuInutilizar };
				case SituacaoVenda.AutorizadaQueDeveriaSerCancelada:
					return new[] { AcaoAplicavelVenda.Cancelar, AcaoAplicavelVenda.Xml };
				case SituacaoVenda.Cancelada:
					return new[] { AcaoAplicavelVenda.Xml };
				default:
					return new AcaoAplicavelVenda[0];
			}
		}
	}
}

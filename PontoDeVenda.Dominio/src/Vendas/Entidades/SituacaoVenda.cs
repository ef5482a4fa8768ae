/*
 * User-facing situations of a sale. Each has a display label and a flag for whether the
 * non-authorization notice should show. Only PendenteCorrecao, EmProcessamento and
 * AutorizadaQueDeveriaSerCancelada set the flag to true. Venda reads the flag by reflection from
 * its current situation.
 */
using Belririx.Core.Atributos;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	public enum SituacaoVenda
	{
		[DeveMostrarAvisoNaoAutorizacao(false), StringValue("Não finalizada")]
		VendaNaoFinalizada = 0,

		[DeveMostrarAvisoNaoAutorizacao(false), StringValue("Autorizada")]
		Autorizada = 1,

		[DeveMostrarAvisoNaoAutorizacao(true), StringValue("Pendente de correção")]
		PendenteCorrecao = 2,

		[DeveMostrarAvisoNaoAutorizacao(false), StringValue("Cancelada")]
		Cancelada = 3,

		[DeveMostrarAvisoNaoAutorizacao(false), StringValue("Inutilizada")]
		Inutilizada = 4,

		[DeveMostrarAvisoNaoAutorizacao(false), StringValue("Em contingência")]
		EmContingencia = 5,

		[DeveMostrarAvisoNaoAutorizacao(true), StringValue("Em Processamento")]
		EmProcessamento = 6,

		[DeveMostrarAvisoNaoAutorizacao(true), StringValue("Autorizada que deveria ser cancelada")]
		AutorizadaQueDeveriaSerCancelada = 7
	}
}

using Belririx.Core.Atributos;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// Lifecycle of a sale; the values are stored.
	/// </summary>
	public enum StatusVenda
	{
		[StringValue("Aberta")]
		Aberta = 1,

		[StringValue("Aguardando Integração NFC-e")]
		AguardandoIntegracaoNFCe = 2,

		[StringValue("Encerrada")]
		Encerrada = 3,

		[StringValue("Abandonada")]
		Abandonada = 4,

		// nunca mais utilizar esse valor. Utilizar o pendente de correção.
		PendenteCorrecao = 5
	}

	/// <summary>
	/// State of the consumer invoice, kept apart from the sale status.
	/// </summary>
	public enum StatusNotaConsumidor
	{
		NaoEmitida = 0,
		Autorizada = 1,
		ErroEmissao = 2,
		EmitidaEmContingencia = 3,
		NumeracaoNaoUtilizada = 4,
		PendenteAcaoUsuario = 5,
		Cancelada = 6,
		Inutilizada = 7,
		AutorizadaQueDeveriaSerCancelada = 8
	}
}

using Belririx.Core._4._0.Dominio.Servicos.Rateio;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// The sale's split of values is the common apportioning service.
	/// </summary>
	internal class Rateio : ServicoDeRateio, IRateio
	{
	}
}

using PontoDeVenda.Dominio.Consumidores;
using PontoDeVenda.Dominio.Vendas.Entidades;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Dominio.Vendas.Consolidadores
{
	/// <summary>
	/// Copies the consumer register into the sale: the basic data when the consumer is chosen, the
	/// full data with the address (names and official codes) when the note is issued.
	/// </summary>
	internal class ConsolidadorConsumidor : IConsolidadorConsumidor
	{
		private readonly IRepositorioConsumidor repositorioConsumidor;

		public ConsolidadorConsumidor(IRepositorioConsumidor repositorioConsumidor)
		{
			this.repositorioConsumidor = repositorioConsumidor;
		}

		public void ConsolidarInformacoesBasicasDoConsumidor(Venda venda, long idConsumidor)
		{
			var consumidor = repositorioConsumidor.BuscarPorId(idConsumidor);
			if (consumidor == null)
				throw new ErroVarejoException(ErrosVarejo.Vendas.ConsumidorNaoEncontrado(idConsumidor));

			venda.Consumidor = CriarCompConsumidor(consumidor);
		}

		/// <summary>
		/// A sale without a consumer, or whose consumer was removed, is left as it is.
		/// </summary>
		public void ConsolidarConsumidorNaVenda(Venda venda)
		{
			if (venda.Consumidor == null)
				return;

			var consumidor = repositorioConsumidor.BuscarPorId(venda.Consumidor.Id);
			if (consumidor == null)
				return;

			var compConsumidor = CriarCompConsumidor(consumidor);
			var endereco = consumidor.Endereco;
			if (endereco != null)
			{
				compConsumidor.Endereco = new CompEndereco
				{
					Logradouro = endereco.Logradouro,
					Numero = endereco.Numero,
					Bairro = endereco.Bairro,
					Complemento = endereco.Complemento,
					CEP = endereco.CEP,
					NomeMunicipio = endereco.Municipio?.Nome,
					CodigoMunicipio = endereco.Municipio?.Codigo,
					SiglaUF = endereco.Estado?.ToString(),
					CodigoUF = (int?)endereco.Estado,
					NomePais = endereco.Pais?.Nome,
					CodigoPais = endereco.Pais?.Codigo
				};
			}

			venda.Consumidor = compConsumidor;
		}

		private static CompConsumidor CriarCompConsumidor(Consumidor consumidor)
		{
			return new CompConsumidor
			{
				Id = consumidor.Id,
				Nome = consumidor.Nome,
				CpfCnpj = consumidor.CpfCnpj,
				Email = consumidor.Email,
				Telefone = consumidor.Telefone,
				IdEstrangeiro = consumidor.IdEstrangeiro
			};
		}
	}
}

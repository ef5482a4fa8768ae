using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Pagamentos.Enums;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	public class Pagamento : Entidade
	{
		/// <summary>
		/// Public so a copy can be made of a payment (see the duplication of sales).
		/// </summary>
		public Pagamento()
		{
		}

		public Pagamento(Venda venda, TipoPagamento tipoPagamento, decimal valor, string descricao)
		{
			Venda = venda;
			TipoPagamento = tipoPagamento;
			Valor = valor;
			Descricao = descricao;
		}

		public virtual Venda Venda { get; set; }

		public virtual TipoPagamento TipoPagamento { get; set; }

		public virtual decimal Valor { get; set; }

		public virtual string Descricao { get; set; }
	}
}

using PontoDeVenda.Dominio.Pagamentos.Enums;

namespace PontoDeVenda.Dominio.Pagamentos
{
    /// <summary>
    /// What the caller gives to add a payment.
    /// </summary>
    public class PagamentoResumido
    {
        public TipoPagamento TipoPagamento { get; set; }

        public string Descricao { get; set; }

        public decimal Valor { get; set; }
    }
}

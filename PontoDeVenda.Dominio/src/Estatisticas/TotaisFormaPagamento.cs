using PontoDeVenda.Dominio.Pagamentos.Enums;

namespace PontoDeVenda.Dominio.Estatisticas
{
    /// <summary>
    /// How many payments of one kind were taken and for how much.
    /// </summary>
    public class TotaisFormaPagamento
    {
        public TipoPagamento TipoPagamento { get; set; }

        public long Quantidade { get; set; }

        public decimal Valor { get; set; }
    }
}

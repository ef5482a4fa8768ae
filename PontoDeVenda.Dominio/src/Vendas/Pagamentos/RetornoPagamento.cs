/*
 * Carries three optional decimal amounts, each left null when not set.
 */
namespace PontoDeVenda.Dominio.Vendas.Pagamentos
{
    public class RetornoPagamento
    {
        public decimal? ValorRestante { get; set; }
        public decimal? ValorTroco { get; set; }
        public decimal? ValorDesconto { get; set; }
    }
}

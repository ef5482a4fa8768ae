/*
 * Carries the discount, the amount still due and the change after a discount operation.
 */
namespace PontoDeVenda.Dominio.Vendas.Pagamentos
{
    public class RetornoPagamentoDesconto
    {
        public decimal? DescontoAplicado { get; set; }
        public decimal? ValorRestante { get; set; }
        public decimal? ValorTroco { get; set; }
    }
}
